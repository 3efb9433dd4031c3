/*
 * Trap: while a collider tagged PlayerFallenBox stays in its trigger, it reports an Electric death
 * to MyPlayer on every physics step. CreatElectricSmogEffect spawns a two-second effect 0.1 units
 * above it.
 */
using UnityEngine;

/// <summary>
/// 电网机关：主角的死亡碰撞盒停在上面也会触发
/// </summary>
public class dianwangdaoju : MonoBehaviour
{
    public GameObject dianwangtexiao;

    public void CreatElectricSmogEffect()
    {
        GameObject texiao = Instantiate(dianwangtexiao);
        texiao.transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
        Destroy(texiao, 2f);
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == MyData.Tag.PlayerFallenBox.ToString())
        {
            MyPlayer.myPlayer.setDeadForCollHitBox((int)HitBoxIndex.Electric, gameObject);
        }
    }
}
