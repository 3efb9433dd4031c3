/*
 * Moves any object tagged Task that enters this trigger five units toward positive x, logging the
 * entry first; y and z stay unchanged.
 */
using UnityEngine;

public class PengZhuangKuai : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Task")
        {
            Debug.Log("------------任务牌进来");
            other.transform.position = new Vector3(other.transform.position.x + 5, other.transform.position.y, other.transform.position.z);
        }
    }
}
