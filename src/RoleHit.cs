/*
 * RoleHit.Strategy returns a new Hit_1 for any id; Hit_1 implements HitInterface's Hit on a
 * MyRole.
 */
using UnityEngine;

public class RoleHit : MonoBehaviour {

    public RoleHit()
    { }

    public HitInterface Strategy(int id)
    {
        return new Hit_1();
    }

}

public class Hit_1 : HitInterface
{
    public Hit_1()
    { }

    public void Hit(MyRole m)
    {
    }
}
