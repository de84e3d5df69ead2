/*
 * Public methods each load one named scene, and pressing Escape in any frame quits the
 * application.
 */
using UnityEngine;
using System;

[Serializable]
public class LoadeLevel : MonoBehaviour {
	/* Load a LEVEL */
	public void loadChallengeMode() {
		Application.LoadLevel("ChallengeMode");
	}

	public void loadGameModel() {
		Application.LoadLevel("GameModel");
	}

	public void loadPracticeMode() {
		Application.LoadLevel("PracticeMode");
	}

	public void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
