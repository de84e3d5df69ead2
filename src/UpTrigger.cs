using UnityEngine;

public class UpTrigger : MonoBehaviour {
	public static bool IS_READY=false;
	float lastTime;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Any collider arms scoring. NewBall and Thro clear it again.
	/// </summary>
	void OnTriggerEnter(Collider other){
		IS_READY=true;
	}
}
