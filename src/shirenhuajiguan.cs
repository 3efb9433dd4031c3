/*
 * Trap: while a collider tagged PlayerFallenBox stays in its trigger, it reports a ShiRenHua death
 * to MyPlayer on every physics step. CreatEatEffect plays the attack clip and spawns a two-second
 * effect just above it.
 */
using UnityEngine;

/// <summary>
/// 食人花机关：主角的死亡碰撞盒停在上面也会触发
/// </summary>
public class shirenhuajiguan : MonoBehaviour
{
    Animation animation;

    public GameObject shirenhuatexiao;

    void Start()
    {
        // The component is cached in Start, so CreatEatEffect called before Start would find
        // animation null.
        animation = GetComponent<Animation>();
    }

    public void CreatEatEffect()
    {
        animation.Play("attack");
        GameObject texiao = Instantiate(shirenhuatexiao);
        texiao.transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
        Destroy(texiao, 2f);
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == MyData.Tag.PlayerFallenBox.ToString())
        {
            MyPlayer.myPlayer.setDeadForCollHitBox((int)HitBoxIndex.ShiRenHua, gameObject);
        }
    }
}
