/*
 * Slides the object back and forth along x at speed units per second and plays the rim clip
 * whenever it collides.
 */
using UnityEngine;
using System;

[Serializable]
public class BackBoardAnim : MonoBehaviour {
	/* backboard move */
	public float speed = 6;
	public bool goOtherDirection;

	public AudioClip rim;


	public void Update() {
		if (goOtherDirection == true) {
			transform.Translate(new Vector3(-1, 0, 0) * Time.deltaTime * speed);
		} else {
			transform.Translate(new Vector3(1, 0, 0) * Time.deltaTime * speed);
		}
		// Bounds are checked after moving, so the object can pass 1.74 or -1.09 by one frame's
		// step before reversing.
		if (transform.position.x > 1.74f) {
			goOtherDirection = true;
		} else if (transform.position.x < -1.09f) {
			goOtherDirection = false;
		}
	}

	public void OnCollisionEnter() {
		Debug.LogError("Hoop OnCollisionEnter");
		GetComponent<AudioSource>().PlayOneShot(rim);
		GetComponent<AudioSource>().volume = 1;
	}
}
