/*
 * Sets up the GameBean singleton and gives a first-time player a default nickname. Awake destroys
 * any second copy, creates the shared System.Random and calls init. init runs the empty table
 * builders, loads saved data with SaveData.read and, if GameData.myName is still empty, builds a
 * name and saves it.
 */
using UnityEngine;
using System;

/// <summary>
/// 存游戏的静态参数,全局参数
/// </summary>
public class GameBean : MonoBehaviour
{
    private static GameBean _instance;
    public static GameBean Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameBean();
            }
            return GameBean._instance;
        }
    }
    public System.Random rand;
    #region 初始化游戏静态参数
    public void Awake()
    {
        /*这里检查一下是否重复生成GameCS*/
        if (_instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        _instance = this;

        rand = new System.Random();
        init();
    }
    private void init()
    {
        newHero();
        newLevel();
        newChengjiu();
        newRenwu(); 
        SaveData.read();
        // The check comes after SaveData.read, so a nickname that was already saved is kept.
        if (GameData.myName.Length < 1)
        {//启动游戏赋值 玩家昵称 
            string str = string.Empty;
            // The number is zero-padded to four digits: index 7 gives 玩家0007, 42 gives 玩家0042 and
            // 9999 gives 玩家9999.
            int index = rand.Next(0, 10000);
            if (index < 10)
            {
                str = "玩家000" + index;
            }
            else if (index < 100)
            {
                str = "玩家00" + index;
            }
            else if (index < 1000)
            {
                str = "玩家0" + index;
            }
            else str = "玩家" + index;

            GameData.myName = str;
            SaveData.save();
        }
    }
    #endregion

    #region 数据列表
    void newHero()
    {
    }
    void newLevel()
    {
    }
    public static void newChengjiu()
    {

    }
    public static void newRenwu()
    {
    }
    #endregion
     
}
