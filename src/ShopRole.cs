/*
 * Shows a shop role in the level. SetRoleID picks which of the roles children is visible. Start
 * collects unowned skins and shows either the dedicated tip for role 1 or one random tip. Update
 * destroys the object once the stage's fixed position is more than 30 units past it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopRole : MonoBehaviour {

    public Transform[] roles;

    private int roleID;

    public GameObject[] tips;

    public GameObject heroID1_tips;

    private List<int> noHasHero = new List<int>();

    public ShopRole()
    { }

    void Start()
    {
        // Records the index of every pifu entry equal to 0.
        for (int i = 0; i < GameData.pifu.Length; i++)
        {
            if (GameData.pifu[i] == 0)
            {
                noHasHero.Add(i);
            }
        }
        // roleID must be set through SetRoleID before Start runs for the role 1 tip to appear.
        if (roleID == 1)
        {
            heroID1_tips.SetActive(true);
        }
        else
        {
            // The integer Random.Range excludes its upper bound, so exactly one tip from 0 to
            // Length - 1 is shown.
            int randomIndex = Random.Range(0, tips.Length);
            for (int i = 0; i < tips.Length; i++)
            {
                tips[i].SetActive(randomIndex == i ? true : false);
            }
        }
    }

    void Update()
    {
        // Example: fixed position 100 and x 65.7 (truncated to 65) differ by 35, which is over 30,
        // so the object is destroyed.
        if (StageManager.Instant.GetFixedPos() - (int)transform.position.x > 30)
        {
            Destroy(gameObject);
        }
    }

    public void SetRoleID(int id)
    {
        roleID = id;
        ChangeRole();
    }

    public int GetRoleID()
    {
        return roleID;
    }

    private void ChangeRole()
    {
        for (int i = 0; i < roles.Length; i++)
        {
            roles[i].gameObject.SetActive(roleID == i ? true : false);
        }
    }

}
