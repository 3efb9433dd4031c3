/*
 * Shows one lobby hero model at a time: ChangeRoleSkin activates the roleSkins entry whose index
 * equals id and hides the others. LastRoleSkin and NextRoleSkin step skinID by one.
 */
using UnityEngine;

/// <summary>
/// 大厅里的英雄模型
/// </summary>
public class RoleSkinCtro : MonoBehaviour
{
    private static RoleSkinCtro _instance;
    public GameObject[] roleSkins;
    private int skinID;

    public static RoleSkinCtro Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RoleSkinCtro();
            }
            return RoleSkinCtro._instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }

    public void ChangeRoleSkin(int id)
    {
        skinID = id;
        // An id outside 0..Length-1, such as -1 after LastRoleSkin from 0, hides every model; the
        // index does not wrap around.
        for (int i = 0; i < roleSkins.Length; i++)
        {
            roleSkins[i].SetActive(i == id);
        }
    }

    public void LastRoleSkin()
    {
        ChangeRoleSkin(skinID - 1);
    }

    public void NextRoleSkin()
    {
        ChangeRoleSkin(skinID + 1);
    }
}
