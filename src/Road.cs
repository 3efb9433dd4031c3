/*
 * A road segment component. On Awake it sets a length and an attachment chance from roadType, then
 * randomly shows or hides its optional attachment. GetRoadLength applies the same table and
 * returns the length. CloseAttachState and SetAllAttach let other code hide or toggle the
 * attachment and obstacle later, and GetAttachState reports the current flag.
 */
using UnityEngine;

public class Road : MonoBehaviour
{
    /// <summary>
    /// Type00 to Type03 are plain roads 1 to 4 units long with a 10 percent attachment chance;
    /// every hazard type is 1 unit long with a 100 percent chance.
    /// </summary>
    public enum RoadType
    {
        Type00,
        Type01,
        Type02,
        Type03,
        BuShouJia,
        DianWang,
        ShiRenHua,
        TanHuang,
        TNT,
        DiCi,
        Penhuo,
        shixiang,
    }

    public RoadType roadType = Road.RoadType.Type01;

    public GameObject rode;

    public GameObject obstacle;

    /// <summary>
    /// Segment length in world units, set from roadType by Init or GetRoadLength.
    /// </summary>
    private float roadLength;

    /// <summary>
    /// Percent chance, 0 to 100, that the attachment is shown on Awake.
    /// </summary>
    private int probability;

    public GameObject attachment;

    /// <summary>
    /// Stays true when there is no attachment, because Awake changes it only if an attachment is
    /// assigned.
    /// </summary>
    private bool attachState = true;

    // Use this for initialization
    void Awake()
    {
        Init();
        if (attachment)
        {
            // Random.value * 100 spans 0 to 100. With probability 10, roughly one segment in ten
            // shows its attachment; with 100 it is effectively always shown.
            if (Random.value * 100 < probability)
            {
                attachment.SetActive(true);
                attachState = true;
            }
            else
            {
                attachment.SetActive(false);
                attachState = false;
            }
        }
    }

    void Init()
    {
        // A roadType outside the listed values leaves both fields at 0, so the attachment would be
        // hidden and the length would read 0.
        switch (roadType)
        {
            case Road.RoadType.Type00:
                roadLength = 1.00F;
                probability = 10;
                break;
            case Road.RoadType.Type01:
                roadLength = 2.00F;
                probability = 10;
                break;
            case Road.RoadType.Type02:
                roadLength = 3.00F;
                probability = 10;
                break;
            case Road.RoadType.Type03:
                roadLength = 4.00F;
                probability = 10;
                break;
            case Road.RoadType.BuShouJia:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.DianWang:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.ShiRenHua:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.TNT:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.TanHuang:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.DiCi:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.Penhuo:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.shixiang:
                roadLength = 1.00F;
                probability = 100;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Applies the same table as Init on every call, so the returned length always matches roadType
    /// even if roadType changed after Awake.
    /// </summary>
    public float GetRoadLength()
    {
        switch (roadType)
        {
            case Road.RoadType.Type00:
                roadLength = 1.00F;
                probability = 10;
                break;
            case Road.RoadType.Type01:
                roadLength = 2.00F;
                probability = 10;
                break;
            case Road.RoadType.Type02:
                roadLength = 3.00F;
                probability = 10;
                break;
            case Road.RoadType.Type03:
                roadLength = 4.00F;
                probability = 10;
                break;
            case Road.RoadType.BuShouJia:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.DianWang:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.ShiRenHua:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.TNT:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.TanHuang:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.DiCi:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.Penhuo:
                roadLength = 1.00F;
                probability = 100;
                break;
            case Road.RoadType.shixiang:
                roadLength = 1.00F;
                probability = 100;
                break;
            default:
                break;
        }
        return roadLength;
    }

    public void DestroyRoad()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Hides the attachment for good and records that; the null check allows segments with no
    /// attachment.
    /// </summary>
    public void CloseAttachState()
    {
        attachState = false;
        if (attachment != null)
        {
            attachment.SetActive(attachState);
        }
    }

    public bool GetAttachState()
    {
        return attachState;
    }

    /// <summary>
    /// obstacle is used without a null check, so it must be assigned on any road this is called on.
    /// attachState follows state even when there is no attachment.
    /// </summary>
    public void SetAllAttach(bool state)
    {
        obstacle.SetActive(state);

        attachState = state;
        if (attachment != null)
        {
            attachment.SetActive(state);
        }
    }

}
