/*
 * Attaches buffs to GameObjects, adding a Buff component the first time a GameObject receives one.
 * On Start it also runs a coroutine that gives the inspector-assigned target five poison
 * HarmBuffs, one per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buff操作管理类
/// </summary>
public class BuffManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null for scripts that read it earlier.
    /// </summary>
    public static BuffManager instance;

    /// <summary>
    /// Receives the test buffs, so it must be assigned in the inspector before Start.
    /// </summary>
    public GameObject taget;

    private void Start()
    {
        instance = this;
        StartCoroutine(ie());

    }
    /// <summary>
    /// 向一个赋予buff
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="buff"></param>
    public void AddBuff(GameObject obj, BuffBase buff)
    {
        // Reuses an existing Buff component so all of a GameObject's buffs share one list and one
        // update event.
        Buff tempBuff = obj.GetComponent<Buff>();
        if (tempBuff != null)
        {
            tempBuff.AddBuff(obj, buff);
            return;
        }
        else
        {
            Buff newBuff = obj.AddComponent<Buff>();
            newBuff.AddBuff(obj, buff);
        }
    }

    /// <summary>
    /// Adds five buffs one second apart. With a cap of 3 the count goes 1, 2, 3, then stays at 3 as
    /// each new buff replaces the first one of its name.
    /// </summary>
    IEnumerator ie()
    {
        for (int i = 0; i < 5; i++)
        {
            Test();
            yield return new WaitForSeconds(1f);
        }
    }
    void Test()
    {
        // A new BuffInfo and BuffEffect are built on every call, because HarmBuff changes timer
        // and intervalCount in place and sharing them would mix the countdowns.
        BuffInfo info = new BuffInfo();
        info.id = 0;
        info.buffName = "毒气";
        info.superpositionMax = 3;
        BuffEffect Scope = new BuffEffect();
        Scope.intervalTimer = 1f;
        Scope.timer = Scope.intervalTimer;
        // Ten ticks one second apart, so each buff lasts about ten seconds unless it is replaced.
        Scope.intervalCount = 10;
        Scope.buffScope.hp = 10;
        Scope.buffScope.mp = 5;
        info.Scope = Scope;
        BuffBase buff = new HarmBuff(info);
        AddBuff(taget, buff);
    }


}
