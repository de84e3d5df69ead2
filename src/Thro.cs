/*
 * Runs a level's countdown and scoring. The target and time limit scale with ToNext.LastLevel. The
 * timer turns red with a looping alarm in the last five seconds, and at zero scene 4 loads with
 * isToNext set by whether the score met the target. A ball in the trigger scores only after
 * UpTrigger.IS_READY is set, earning 3 points if no collider cleared isNoColliderr, otherwise 2.
 */
using UnityEngine;

public class Thro : MonoBehaviour {
	public tk2dTextMesh timerText,scoreText,levelText;
	private float timerCount=75f,timeLeft;
	public GameObject animationObject;
	public AudioClip throAudio,endAudio;
	public AudioClip threeCrowd;
	public bool isBenging;
	int count;
	public AudioSource audio;
	public int targetSocre=10;
	public bool isNoColliderr=true;
	// Use this for initialization
	void Awake(){
	// Example at level 2: the target is 10+60=70 points and the limit is 75-10=65 seconds.
	targetSocre+=30*ToNext.LastLevel;
		timerCount-=ToNext.LastLevel*5;
	}
	void Start () {

	scoreText.text=ToNext.LastScore+"/"+targetSocre;
		scoreText.Commit();
		levelText.text=ToNext.LastLevel+(string.Empty);
		levelText.Commit();
		}
	void playSound(AudioClip source){
		if(ToNext.IS_EFFECT&&audio&&source)
			audio.PlayOneShot(source);
	}
	// Update is called once per frame
	void Update () {
		if(Pause.IS_RUN){
			// Remaining seconds are counted from scene load; paused time is given back below.
			timeLeft=timerCount-Time.timeSinceLevelLoad;
			timerText.text=timeLeft+(string.Empty);
			timerText.Commit();
			// Checking the color first makes the alarm start only once.
			if(timeLeft<=5&&timerText.color!=Color.red){
				timerText.color=Color.red;
				if(ToNext.IS_EFFECT){
					audio.loop=true;
					audio.clip=endAudio;
					audio.Play();
				}
			}
			if(timeLeft<=0.1){
				if(ToNext.LastScore>=targetSocre){
					ToNext.isToNext=true;
				}else{
					ToNext.isToNext=false;
				}
				Application.LoadLevel(4);
			}
		}
		else{
			// Adding paused frame time to the limit offsets the growth of timeSinceLevelLoad, so
			// the shown time resumes where it stopped.
			timerCount+=Time.deltaTime;
		}
	}
	void OnTriggerEnter(Collider other){
		if(!UpTrigger.IS_READY)
		return;
		// Clearing the flag first stops one ball from scoring twice while it stays inside the
		// trigger.
		UpTrigger.IS_READY=false;
		animationObject.GetComponent<Animation>().PlayQueued("idle");
		if(!isNoColliderr){
			ToNext.LastScore+=2;
			isNoColliderr=true;
		}else{
			ToNext.LastScore+=3;
			playSound(threeCrowd);
		}


		scoreText.text=ToNext.LastScore+"/"+targetSocre;
		scoreText.Commit();
		other.gameObject.name="Dead Ball";
		if(ToNext.IS_EFFECT){
			audio.PlayOneShot(throAudio);
		}
		audio.volume=1f;
			

	}
}
