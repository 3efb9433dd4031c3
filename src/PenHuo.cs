/*
 * Runs a fire trap that arms when the player comes within 5 units on x. Arming spawns a charge
 * effect; one second later it spawns a burst effect and activates the Penhuo object for
 * PenHuoTimes seconds. A sound plays at 0.8 seconds if the player is still within 5 units. Num
 * acts as a lock, so Update starts only one cycle until StayTime seconds after the burst.
 */
using UnityEngine;
using System.Collections;

public class PenHuo : MonoBehaviour
{
    public GameObject PenhuoXuli_Tx;
    public GameObject  Penhuo_Tx;
    public GameObject Penhuo;
    float PenHuoTimes = 1f;
    float StayTime = 3;
    int Num;
    Transform target;
    int PlaySoundDistance = 3;
    // Use this for initialization
    void Start()
    {
        // A Player-tagged object must exist at Start, otherwise reading transform throws and
        // target stays null.
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (Mathf.Abs(target.position.x - transform.position.x) < 5 && Num == 0)
        {
            CreatTrapEffect();
        }
    }

    public void CreatTrapEffect()
    {
        Num++;
        GameObject Temp = Instantiate(PenhuoXuli_Tx);
        Temp.transform.SetParent(transform);
        StartCoroutine(CreatPenHuo());
        StartCoroutine(PlaySound());
        Temp.transform.position = new Vector3(transform.position.x, transform.position.y+0.17f, transform.position.z);
        Destroy(Temp, 2f);
    }

    private IEnumerator CreatPenHuo()
    {
        yield return new WaitForSeconds(1);
        GameObject newTemp = Instantiate(Penhuo_Tx);
        newTemp.transform.SetParent(transform);
        if (!Penhuo.activeSelf)
        {
            Penhuo.SetActive(true);
        }
        newTemp.transform.position = new Vector3(transform.position.x, transform.position.y+0.1f, transform.position.z);
        Destroy(newTemp, PenHuoTimes);
        StartCoroutine(SetPenHuoCollider());
        // Num is reset 1 + StayTime = 4 seconds after arming, so the trap arms again then if the
        // player is still near.
        StartCoroutine(_3MiaoHou());
        

    }
    private IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(0.8f);
        if (Vector3.Distance(target.position, transform.position) < 5)
        {
            Music.Instance().playSound("sd_penhuo");
        }
        
    }

    private IEnumerator SetPenHuoCollider()
    {
        yield return new WaitForSeconds(PenHuoTimes);
        Penhuo.SetActive(false);
    }
    private IEnumerator _3MiaoHou()
    {
        yield return new WaitForSeconds(StayTime);
        Num = 0;
    }

    private void PlaySound(int FanWei,string soundName) {

        if (target.position.x-transform.position.x> FanWei) {
            return;
        }
        Music.Instance().playSound(soundName);    
    }

}
