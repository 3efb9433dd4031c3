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
        // Looks the method up by the string "InitCar", so renaming the method silently stops
        // spawning.
        InvokeRepeating("InitCar", 0, 5f);
    }

    void Update()
    {

    }


    void InitCar()
    {

        if (gunshi && MyPlayer.myPlayer.is_death == false)
        {
            GameObject bushoujiatexiaos = Instantiate(gunshi, transform.position, Quaternion.identity);
            bushoujiatexiaos.transform.parent = transform;
        }
    }
}
