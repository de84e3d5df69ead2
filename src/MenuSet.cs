/*
 * Hides the Hoop and MainControl objects when the menu starts. SkipMenuPanelSequence stops this
 * component's coroutines and shows the play button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSet : MonoBehaviour 
{
	public GameObject playButton;

	void Start()
	{
		GameObject.Find ("Hoop").SetActive (false);
		GameObject.Find ("MainControl").SetActive (false);
	}

	void Update()
	{
	
	}

	public void SkipMenuPanelSequence()
    {
        StopAllCoroutines();
		playButton.SetActive(true);
        ChangeNavigation();
    }

	 void ChangeNavigation()
	 {}
}
