/*
 * Task board on the road: DisplayTask remembers the task index and shows only the taskType object
 * matching that task's Renwutype in GameData's renwuObj table. CreatXiaoShiTeXiao spawns a
 * two-second vanish effect at the board.
 */
using UnityEngine;

/// <summary>
/// 任务板
/// </summary>
public class TaskIndex : MonoBehaviour
{
    public GameObject[] taskType;//0跑米 1限时 2限跳
    public GameObject xiaoshiTeXiao;//消失特效
    private int renwuID;

    public void DisplayTask(int id)
    {
        renwuID = id;
        for (int i = 0; i < taskType.Length; i++)
        {
            taskType[i].SetActive(i == GameData.Instance.renwuObj.dataArray[id].Renwutype);
        }
    }

    public int GetThisTaskBoardIndex()
    {
        return renwuID;
    }

    public void CreatXiaoShiTeXiao()
    {
        GameObject texiao = Instantiate(xiaoshiTeXiao, transform.position, Quaternion.identity);
        Destroy(texiao, 2f);
    }
}
