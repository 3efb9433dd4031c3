/*
 * Moves a spawned car forward in its own facing at 10 units per second while the player is alive.
 * It plays the "sd_xs" sound once when the car is within 5 units of the player on both x and z,
 * and destroys the car 10 seconds after it spawns.
 */
using UnityEngine;

public class CarCtro : MonoBehaviour {

    Transform target;

    /// <summary>
    /// Counts plays of the pass sound, so the sound fires only once per car.
    /// </summary>
    int i = 0;


	void Start () {
        Destroy(gameObject,10f);
        // Needs a GameObject tagged "Player" in the scene; otherwise .transform throws.
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }
	
	void Update () {

        if (MyPlayer.myPlayer.is_death ==false)
        {
            transform.Translate(Vector3.forward * 10f * Time.deltaTime);
            // Both axis checks must hold at once, a square test of side 10 around the player
            // rather than a distance check.
            if (Mathf.Abs(transform.position.z - target.position.z) < 5f) {
                if (Mathf.Abs(transform.position.x - target.position.x) < 5f &&i==0)
                {
                    Music.Instance().playSound("sd_xs");
                    i++;
                }
            }
        }
    }
}
