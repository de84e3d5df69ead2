/*
 * Copies bounce into this object's collider material bounciness once, at start.
 */
using UnityEngine;
using System;

[Serializable]
public class HowBouncy : MonoBehaviour {
	public float bounce;

	public void Start() {
		GetComponent<Collider>().material.bounciness = bounce;
	}
}
