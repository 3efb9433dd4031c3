/*
 * Controls a lobby character model. Whenever it is enabled it resets to a 180-degree y rotation
 * and registers itself as Instance. Below a local y of -9.8 it returns a FlyLoop state to Idle and
 * spins while the skin panel is open; above that height it is held at the initial rotation.
 * Clicking it while Idle fires the "Fly" trigger.
 */
using UnityEngine;

public class RoleAniCtro : MonoBehaviour
{

    public static RoleAniCtro Instance;

    private Animator animator;

    /// <summary>
    /// Facing 180 degrees about y; it is reapplied on enable and on every frame above the height
    /// threshold.
    /// </summary>
    public Quaternion initRota= Quaternion.Euler(0,180,0);

    private void OnEnable()
    {

        Debug.Log("kkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkk");
        transform.rotation = initRota;
        Instance = this;
    }
    void Update()
    {
        if (transform.localPosition.y < -9.8f)
        {
            // Fetched again each frame rather than cached; the GameObject must have an Animator.
            animator = GetComponent<Animator>();
            if (animator.GetCurrentAnimatorStateInfo(0).fullPathHash == Animator.StringToHash("Base Layer.FlyLoop"))
            {
                animator.SetTrigger("Idle");
            }

            // Needs LobbyHUDControl.Instance and its pifuPanel to exist; spins 25 degrees per
            // second about the world y axis.
            if (LobbyHUDControl.Instance.pifuPanel.activeSelf)
            {
                transform.Rotate(0, 25 * Time.deltaTime, 0, Space.World);
            }
        }
        else
        {
            // Above the threshold the rotation is forced back every frame, so spins made lower
            // down don't carry over.
            transform.rotation = initRota;
        }

    }

    /// <summary>
    /// Unity calls OnMouseUp only for objects with a collider, and the trigger is sent only from
    /// the Idle state, so clicks during other states are ignored.
    /// </summary>
    public void OnMouseUp()
    {
        animator = GetComponent<Animator>();
        if (animator.GetCurrentAnimatorStateInfo(0).fullPathHash == Animator.StringToHash("Base Layer.Idle"))
        {
            animator.SetTrigger("Fly");
        }
    }
}
