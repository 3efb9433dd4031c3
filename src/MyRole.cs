/*
 * Abstract base for player roles: subclasses supply the per-frame FSM step and gap-death handling.
 */
using UnityEngine;

public abstract class MyRole :MonoBehaviour {

	public abstract void FSM();

    public abstract void GapDeath();
}
