using UnityEngine;

public class RoleHit : MonoBehaviour {

    public RoleHit()
    { }

    public HitInterface Strategy(int id)
    {
        HitInterface strategy = new Hit_1();
        return strategy;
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
