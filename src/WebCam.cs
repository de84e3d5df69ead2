/*
 * Requests webcam permission, stores the first device's name and shows bgtexture. PlayTex streams
 * that device, requesting 400x200 at 12 fps, into the material, and StopTex restores bgtexture.
 */
using UnityEngine;
using System.Collections;

public class WebCam : MonoBehaviour {

public string deviceName;

	WebCamTexture tex;
	public Texture bgtexture;
	// Use this for initialization
	IEnumerator Start () {
		yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
		if (Application.HasUserAuthorization(UserAuthorization.WebCam)) {
			WebCamDevice[] devices = WebCamTexture.devices;
			deviceName = devices[0].name;
			GetComponent<Renderer>().material.mainTexture = bgtexture;
		}
	}
	public void StopTex(){
		// tex only exists after PlayTex, so this expects PlayTex to have run first.
		tex.Stop();
		GetComponent<Renderer>().material.mainTexture = bgtexture;
	}
	public void PlayTex(){
		tex= new WebCamTexture(deviceName,400,200,12);
		GetComponent<Renderer>().material.mainTexture=tex;
		tex.Play();
	}
	
}
