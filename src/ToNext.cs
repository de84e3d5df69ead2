/*
 * Results-screen logic, plus static state shared across scenes: level, score, pass flag and the
 * sound settings. A failed level grays the next button and honerSprite, while a passed one plays
 * winSound.
 */
using UnityEngine;

public class ToNext : MonoBehaviour {

	public tk2dAnimatedSprite animationSprite;
	public tk2dButton replaySprite,nextSprite;
	public static int LastLevel,LastScore;

	public static bool isToNext;
	public tk2dSprite honerSprite;
	public static bool IS_MUSIC=true,IS_EFFECT=true;
	public AudioClip winSound;
		public AudioSource audio;
	// Use this for initialization
	void Awake(){
		if(!isToNext){
			
		}
	}
	void Start () {
		if(!isToNext){
			nextSprite.GetComponent<tk2dSprite>().color=Color.gray;
			honerSprite.color=Color.gray;
		}else{
			if(IS_EFFECT)
				audio.PlayOneShot(winSound);
		}
	}

	public void replay(){
		Reset();
		Application.LoadLevel(1);
	}
	public  void  backStart(){
		Reset();
		Application.LoadLevel(0);
	}
	public  void  toNext(){
		// Going on keeps LastScore, so the score carries into the next level's higher target;
		// replay and backStart wipe it.
		if(!isToNext)
			return;
		LastLevel+=1;
		Application.LoadLevel(1);
	}
	public static void Reset(){
		LastLevel=0;
		LastScore=0;
		isToNext=false;
	}
}
