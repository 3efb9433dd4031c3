/*
 * Holds the buffs currently on one GameObject and runs each buff's OnUpdate every frame through an
 * event. AddBuff enforces a per-name stack limit through IsBuff, calls the buff's EnterBuff, and
 * then subscribes its OnUpdate. Each buff removes itself from buffList and from the event when it
 * ends.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 记录玩家身上的所有BUFF
/// 处理Buff队列
/// </summary>
public class Buff : MonoBehaviour
{


    public List<BuffBase> buffList = new List<BuffBase>();

    /// <summary>
    /// Buffs subscribe here in AddBuff and unsubscribe in their own BuffEnd. Unsubscribing during
    /// the call is allowed, because the delegate being invoked does not change.
    /// </summary>
    public event BuffOnUpdate buffOnUpdateEvent;

    private void Update()
    {
        if (buffOnUpdateEvent != null)
        {
            buffOnUpdateEvent();
        }
    }

    /// <summary>
    /// 增加buff
    /// </summary>
    /// <param name="buff"></param>
    public void AddBuff(GameObject obj, BuffBase buffBase)
    {
        // At the stack limit, IsBuff ends the first buff with the same name, so the new one takes
        // its place. With superpositionMax 3 and three already present, the first is removed and
        // the count returns to 3 after the Add.
        IsBuff(buffBase);


        buffList.Add(buffBase);
        // The target is read from the GameObject's TestPlayer component, which is null if it has
        // none. EnterBuff runs before subscribing, so the buff has its Buff reference before its
        // first OnUpdate.
        buffBase.EnterBuff(obj.GetComponent<TestPlayer>(), this);
        buffOnUpdateEvent += buffBase.OnUpdate;
        Debug.Log("增加了buff" + buffBase.buffName);
    }


    /// <summary>
    /// 判断是否满足叠加 满足返回true
    /// </summary>
    /// <param name="buffBase"></param>
    public bool IsBuff(BuffBase buffBase)
    {
        // Counts the existing buffs whose buffName equals the new one's. Returns true while that
        // count is below superpositionMax.
        int tempSuperposition = 0;
        for (int i = 0; i < buffList.Count; i++)
        {
            if (buffList[i].buffName == buffBase.buffName)
            {
                tempSuperposition++;
            }
        }
        if (tempSuperposition < buffBase.buffInfo.superpositionMax)
        {
            return true;
        }
        else
        {
            for (int i = 0; i < buffList.Count; i++)
            {
                if (buffList[i].buffName == buffBase.buffName)
                {
                    // Ends only the first match and returns at once, so the list is not walked
                    // again after BuffEnd removes the entry.
                    buffList[i].BuffEnd();
                    return false;
                }
            }
        }
        return false;
    }
}
