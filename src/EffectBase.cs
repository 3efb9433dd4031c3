/*
 * Drives an Animator on the first child through the triggers "open", "closetoopen" and "close".
 * The first open() sends "open" and later ones send "closetoopen". setAction drops a trigger equal
 * to the last one sent, so repeated calls don't queue the same trigger twice.
 */
using UnityEngine;

public class EffectBase : MonoBehaviour
{
    private Animator animator;
    /// <summary> 第一个动画的描述 </summary>
    private string first_animationName;
    /// <summary> 当前的trigger </summary>
    private string trigger = string.Empty;
    // 必须要从激活 第一次进入 让遮罩打开  启用动画
    private bool isFrist = true;
    /// <summary>
    /// Needs a first child with an Animator whose layer 0 is already playing a clip; otherwise the
    /// indexing or the call on animator throws.
    /// </summary>
    public void Awake()
    {
        animator = transform.GetChild(0).gameObject.GetComponent<Animator>();
        first_animationName = animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
    }
    /// <summary>
    /// The first call sends "open", and every later call sends "closetoopen".
    /// </summary>
    public void open()
    {
        if (isFrist)
        {
            setAction("open");
            isFrist = false;
        }
        else
        {
            setAction("closetoopen");
        }

    }
    /// <summary>
    /// Compares against the last trigger sent. For example, close(), close() sets "close" once, and
    /// open() after one open() sends "closetoopen" only once.
    /// </summary>
    private void setAction(string trigger)
    {
        if (this.trigger.Equals(trigger))
            return;
        Debug.Log("triggerName=" + trigger);
        this.trigger = trigger;
        animator.SetTrigger(trigger);
    }
    public void close()
    {
        setAction("close");
    }
}
