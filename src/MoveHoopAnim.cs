/*
 * Moves the hoop back and forth along world z at speed units per second while Pause.IS_RUN is
 * true, reversing past -61 or below -63.
 */
using UnityEngine;

public class MoveHoopAnim : MonoBehaviour {

	public bool goOtherDirection = false;
	public float speed = 1.0f;

	void Update () {
		if (Pause.IS_RUN) {
			if (goOtherDirection) {
				transform.Translate (new Vector3 (0, 0, -1) * Time.deltaTime * speed, Space.World);
			}
			else {
				transform.Translate (new Vector3 (0, 0, 1) * Time.deltaTime * speed, Space.World);
			}
			if (transform.position.z > -61) {
				goOtherDirection = true;
			} else if (transform.position.z < -63) {
				goOtherDirection = false;
			}
		}
	}
}
