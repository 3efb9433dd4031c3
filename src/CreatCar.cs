/*
 * Spawns a car from its own position every 5 seconds while the player is alive, turning it 180
 * degrees and parenting it under the spawner. CarCtro on the car handles its movement and its
 * 10-second lifetime, so about two cars from one spawner exist at a time.
 */
using UnityEngine;

public class CreatCar : MonoBehaviour
{

    public GameObject car;

    void Start()
    {
        // The first spawn happens immediately, with no delay.
        InvokeRepeating("InitCar", 0, 5f);
    }

    void Update()
    {

    }


    void InitCar()
    {
        
        // Skips the spawn when no prefab is set or the player is dead; the timer keeps running, so
        // spawning resumes once is_death is false again.
        if (car&&MyPlayer.myPlayer.is_death==false)
        {
            GameObject newCar = Instantiate(car, transform.position, Quaternion.identity);
            // Turning 180 degrees about y makes CarCtro's forward movement run along the spawner's
            // negative z.
            newCar.transform.localEulerAngles = new Vector3(0, 180, 0);
            newCar.transform.parent = transform;
        }
    }
}
