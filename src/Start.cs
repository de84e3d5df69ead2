/*
 * Start-menu controls that show or hide the settings sprites and toggle the shared music and
 * effect flags.
 */
using UnityEngine;

public class Start : MonoBehaviour {

	public tk2dSprite settings,music,effect;
	// Use this for initialization
	protected  void Awake () {
		setSetting();
		// Zeroing the level, score and next flag makes every visit to this scene begin a fresh
		// run.
		ToNext.Reset();
	}
	public void setSetting(){
		bool activity;
		activity=!settings.gameObject.active;
		settings.gameObject.active=activity;
		music.gameObject.active=activity;
		effect.gameObject.active=activity;
		// Sprites are only grayed here; the toggles below restore white.
		if(activity&&!ToNext.IS_MUSIC){
			music.color=Color.gray;
		}
		if(activity&&!ToNext.IS_EFFECT){
			effect.color=Color.gray;
		}
	}
	public void setMusic(){
		ToNext.IS_MUSIC=!ToNext.IS_MUSIC;
		if(ToNext.IS_MUSIC){
			music.color=Color.white;
		}else{
			music.color=Color.gray;
		}
	}
	public void setEffect(){
		ToNext.IS_EFFECT=!ToNext.IS_EFFECT;
		if(ToNext.IS_EFFECT){
			effect.color=Color.white;
		}else{
			effect.color=Color.gray;
		}

	}

	void Update () {
	}
}
