using UnityEngine;

public class ClickMe : MonoBehaviour {
	public RoleAniCtro roleAniCtro;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnMouseUp()
	{
	}
} 
