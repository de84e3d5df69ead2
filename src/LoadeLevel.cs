using UnityEngine;
using System;

[Serializable]
public class LoadeLevel : MonoBehaviour {
	/* Load a LEVEL */
	new public void loadChallengeMode() {
		// Scene names must match scenes in the build settings. Quit is ignored in the editor.
		Application.LoadLevel("ChallengeMode");
	}

	new public void loadGameModel() {
		Application.LoadLevel("GameModel");
	}

	new public void loadPracticeMode() {
		Application.LoadLevel("PracticeMode");
	}

	new public void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
