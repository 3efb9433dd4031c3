/*
 * Shows the navigation object only while GameData.FirstPlay is 0 and hides it otherwise.
 */
using UnityEngine;

public class NavigationCtro : MonoBehaviour {

    public GameObject navigation;

	void Start () {
        navigation.SetActive(GameData.FirstPlay == 0 ? true : false);
    }
	
	void Update () {
		
	}
}
