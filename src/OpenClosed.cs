using UnityEngine;

public class OpenClosed : MonoBehaviour {
public bool opcld = true;//open closed toggle

	// Use this for initialization
	void Start () {
	// Start always clears the flag, overriding the inspector value.
	opcld=false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
