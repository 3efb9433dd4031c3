/*
 * Calls setDeadForCollHitBox(PenhuoJigui, this object) on the player every physics step that a collider
 * tagged PlayerFallenBox stays inside this trigger.
 */
using UnityEngine;

public class PenHuoCollider : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void OnTriggerStay(Collider other)
    {
        if (other.tag == MyData.Tag.PlayerFallenBox.ToString())
        {
            MyPlayer.myPlayer.setDeadForCollHitBox((int)HitBoxIndex.PenhuoJigui, gameObject);

        }
    }
}
