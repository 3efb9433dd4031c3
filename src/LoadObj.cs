/*
 * Records the scene's LoadObj as the static Instance in Awake, so other code can reach it through
 * LoadObj.Instance.
 */
using UnityEngine;

public class LoadObj : MonoBehaviour
{

    private static LoadObj _instance;


    public static LoadObj Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LoadObj();
            }
            return LoadObj._instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void load()
    {

    }

}
