/*
 * Shifts any object tagged ShopRole four units toward negative x each time it enters this trigger.
 */
using UnityEngine;

public class PanDuanQuYu : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "ShopRole")
        {
            other.transform.position -= new Vector3(4, 0, 0);
        }
    }
}
