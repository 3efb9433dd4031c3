/*
 * Spawns the gunshi prefab at its own position every 5 seconds while the player is alive and
 * parents each copy under the spawner.
 */
using UnityEngine;

public class CreatGunshi : MonoBehaviour
{

    public GameObject gunshi;

   

    void Start()
    {
        // Looks the method up by the string "InitGunshi", so renaming the method silently stops
        // spawning.
        InvokeRepeating("InitGunshi", 0, 5f);
    }

    void Update()
    {

    }


    void InitGunshi()
    {

        if (gunshi && MyPlayer.myPlayer.is_death == false)
        {
            GameObject newGunshi = Instantiate(gunshi, transform.position, Quaternion.identity);
            newGunshi.transform.parent = transform;
        }
    }
}
