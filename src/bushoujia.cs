/*
 * A trap that plays its "attack" animation and spawns a short-lived effect when CreatTrapEffect is
 * called. While the player's fall box stays inside its trigger, it reports a hit to MyPlayer on
 * every physics step.
 */
using UnityEngine;

public class bushoujia : MonoBehaviour
{
    Animation animation;

    public GameObject bushoujiatexiao;

    void Start()
    {
        animation = GetComponent<Animation>();
    }

    void Update()
    {

    }

    /// <summary>
    /// The spawned copy sits 0.1 units above the trap and is destroyed after 2 seconds; the
    /// Animation component must contain a clip named "attack".
    /// </summary>
    public void CreatTrapEffect()
    {
        animation.Play("attack");
        GameObject bushoujiatexiaos = Instantiate(bushoujiatexiao);
        bushoujiatexiaos.transform.position = new Vector3(transform.position.x,transform.position.y+0.1f,transform.position.z);
        GameObject.Destroy(bushoujiatexiaos, 2f);
    }

    /// <summary>
    /// OnTriggerStay fires on every physics step of the overlap, so setDeadForCollHitBox(BushouJia,
    /// gameObject) is called repeatedly, not once.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        if (other.tag == MyData.Tag.PlayerFallenBox.ToString())
        {
            MyPlayer.myPlayer.setDeadForCollHitBox((int)HitBoxIndex.BushouJia, gameObject);
        }
    }
}
