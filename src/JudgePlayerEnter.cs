/*
 * Gap in the road; CreatTx_caizhong spawns the stepped-on effect 0.1 units above the gap and
 * destroys it after two seconds.
 */
using UnityEngine;

/// <summary>
/// 缝隙：主角掉进去
/// </summary>
public class JudgePlayerEnter : MonoBehaviour
{
    public GameObject caizhongtexiao;//踩中特效

    public void CreatTx_caizhong()
    {
        GameObject texiao = Instantiate(caizhongtexiao);
        texiao.transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
        Destroy(texiao, 2f);
    }
}
