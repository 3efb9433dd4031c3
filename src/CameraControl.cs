/*
 * Each frame, moves the camera a fifth of its remaining x gap toward MyPlayer.myPlayer, keeping y
 * and z; Awake makes the scene object the one Instance returns.
 */
using UnityEngine;

/// <summary>
/// 相机跟随主角
/// </summary>
public class CameraControl : MonoBehaviour
{
    private static CameraControl _instance;
    public Camera gameCam;

    public static CameraControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CameraControl();
            }
            return CameraControl._instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }

    void Update()
    {//沿x轴跟随
        Vector3 pos = transform.position;
        // Camera at 0 and player at 10 give x = 2 this frame.
        float x = pos.x + (MyPlayer.myPlayer.transform.position.x - pos.x) * 0.2f;
        transform.position = new Vector3(x, pos.y, pos.z);
    }
}
