/*
 * A serializable record of one role's id, name, ability, gather power, fly time and rebirth
 * probability, filled either value by value or from an array of six strings.
 */
using System;
using UnityEngine;

[Serializable]
public class RoleInfo
{
    private int _id;
    private string _name;
    private int _ability;
    private float _gatherPower;
    private float _flyTime;
    private float _rebirthProb;

    public RoleInfo()
    { }

    public RoleInfo(int id, string name, int ability, float gatherPower, float flyTime, float rebirthProb)
    {
        this.id = id;
        this.name = name;
        this.ability = ability;
        this.gatherPower = gatherPower;
        this.flyTime = flyTime;
        this.rebirthProb = rebirthProb;
    }

    /// <summary>
    /// infos must hold at least six entries in this order; a non-numeric entry throws from Parse.
    /// Floats use the invariant culture, so "0.5" reads as one half on any device locale. Example:
    /// {"3","a","1","0.5","2.5","0.1"} gives id 3 and flyTime 2.5.
    /// </summary>
    public RoleInfo(string[] infos)
    {
        id = int.Parse(infos[0]);
        name = infos[1];
        ability = int.Parse(infos[2]);
        gatherPower = float.Parse(infos[3], System.Globalization.CultureInfo.InvariantCulture);
        flyTime = float.Parse(infos[4], System.Globalization.CultureInfo.InvariantCulture);
        rebirthProb = float.Parse(infos[5], System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Each property only reads or writes its backing field, with no validation.
    /// </summary>
    public int id
    {
        get
        {
            return _id;
        }

        set
        {
            _id = value;
        }
    }

    public string name
    {
        get
        {
            return _name;
        }

        set
        {
            _name = value;
        }
    }

    public int ability
    {
        get
        {
            return _ability;
        }

        set
        {
            _ability = value;
        }
    }

    public float gatherPower
    {
        get
        {
            return _gatherPower;
        }

        set
        {
            _gatherPower = value;
        }
    }

    public float flyTime
    {
        get
        {
            return _flyTime;
        }

        set
        {
            _flyTime = value;
        }
    }

    public float rebirthProb
    {
        get
        {
            return _rebirthProb;
        }

        set
        {
            _rebirthProb = value;
        }
    }
}
