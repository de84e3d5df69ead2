/*
 * On any collision it clears isNoColliderr on the linked scorers, so that basket is worth two
 * points, not three. It also plays a hit sound, rate-limited by setPlay. In game mode the Thro
 * scorer is found by object name.
 */
using UnityEngine;

public class OnBasketCollider : MonoBehaviour {
	public AudioClip collidAudio;
	public AudioSource audio ;
	public bool isGameMode=true;
	public Thro thro;
	public ChallengeThro challengeThro;
	float lastTime;
	// Use this for initialization
	void Start () {
		if(isGameMode){
			
			
			thro=GameObject.Find("ScroeTrigger").GetComponent<Thro>();

		}
		if(audio==null){
			
			audio=GameObject.Find("MainCamera").GetComponent<AudioSource>();
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision collision){
		if(thro!=null)
			thro.isNoColliderr=false;
		if(challengeThro!=null)
			challengeThro.isNoColliderr=false;
		if(ToNext.IS_EFFECT&&setPlay()&&audio&&collidAudio)
			audio.PlayOneShot(collidAudio);
		
	}
	bool setPlay(){
		bool flag=true;
		// The time is recorded on every call, so hits that come less than one second apart in a
		// steady rattle all stay silent.
		if(Time.timeSinceLevelLoad-lastTime<1){
			flag=false;
		}else{
			flag=true;
		}
		lastTime=Time.timeSinceLevelLoad;
		return flag;
	}
	
}
