using UnityEngine;

public class PauseGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Time freezes only when a PauseMenu object exists at start. Otherwise timeScale is left
		// unchanged.
		if(GameObject.Find("PauseMenu"))
			Time.timeScale=0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
