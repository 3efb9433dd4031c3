/*
 * A plain class with no fields and two empty private methods.
 */
using UnityEngine;

public class DegreeInfo {

    void Start () {
	
	}
	
	void Update () {
	
	}
}
