/*
 * Watches a write-only isOpen flag and, each frame, acts only when the flag differs from the last
 * value seen, reading the Animator's layer 0 state at that moment. Other scripts set isOpen, and
 * Update picks the change up on its next frame.
 */
using UnityEngine;

public class ShieldEffect : MonoBehaviour {
    bool _isOpen = false;
    /// <summary>
    /// Has only a setter, so the value can be changed from outside but only read inside this class.
    /// </summary>
    public bool isOpen
    {
        set
        {
            _isOpen = value;
        }
    }
    public Animator animator;
    bool oldState;
	/// <summary>
	/// Only logs when animator is missing; Update still reads it and throws if it stays unassigned.
	/// </summary>
	void Start () {
        if (!animator)
        {
            Debug.Log("有未赋值的变量！");
        }
	}
	
	void Update () {
        // 检查动画状态
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // oldState starts false, so the first frame with isOpen set true counts as a change.
        if (_isOpen != oldState)
        {
            if(_isOpen)
            {
                if(stateInfo.nameHash==Animator.StringToHash("Base Layer.RunBT"))
                {
                }
                if (stateInfo.nameHash == Animator.StringToHash("Base Layer.RunBT"))
                {
                }
            }
            else
            {
                if (stateInfo.nameHash == Animator.StringToHash("Base Layer.RunBT"))
                {
                }
            }
            // Recording the handled value means each change is handled on one frame only.
            oldState = _isOpen;
        }
	}
    void OnAnimatorIK()
    {
    }
}
