/*
 * Escape toggles a pause overlay. While the overlay is hidden, Escape shows it along with its
 * buttons and clears IS_RUN, which other scripts poll. While it is shown, Escape reloads scene 0.
 * The music and effect toggles flip the shared ToNext flags and gray their sprites when off.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

	public GameObject pauseInterface;
	public tk2dSprite music;
	public tk2dSprite effect;
	public GameObject pause;
	public static bool IS_RUN=true;
	// Use this for initialization
	void Awake(){
		// setActivity inverts the current state, so an overlay that starts visible is hidden on
		// load.
		setActivity();
	}
	void Start () {
		if(pauseInterface==null)
			pauseInterface=gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(pauseInterface.active){
				// IS_RUN is static and outlives the scene load, so it must be restored before
				// leaving.
				IS_RUN=true;
				Application.LoadLevel(0);
			}else{
				setActivity();
				IS_RUN=false;
			}
			
		}
	}
	public void ResumeGame(){
		pauseInterface.active=false;
		IS_RUN=true;
	}
	public void setMusic(){
		
		ToNext.IS_MUSIC=!ToNext.IS_MUSIC;
		setSpriteMusic();
	}
	public void setEffect(){
		ToNext.IS_EFFECT=!ToNext.IS_EFFECT;
		setEffectSprite();
	}
	void setSpriteMusic(){
		if(ToNext.IS_MUSIC){
			music.color=Color.white;
		}else{
			music.color=Color.gray;
		}
	}
	void setActivity(){
		bool activity=pauseInterface.active;
		pauseInterface.active=!activity;
		music.gameObject.active=!activity;
		effect.gameObject.active=!activity;
		pause.active=!activity;
	}
	void setEffectSprite(){
		if(ToNext.IS_EFFECT){
			effect.color=Color.white;
		}else{
			effect.color=Color.gray;
		}
	}

}
