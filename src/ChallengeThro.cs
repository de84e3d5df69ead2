/*
 * Runs a timed hoop-scoring round. Update counts down from timerCount, shows the time in red at
 * five seconds or less, and reloads scene 0 when time runs out. OnTriggerEnter scores a shot once
 * per UpTrigger.IS_READY, adds 2 or 3 points plus time, and raises the hoop's speed as the score
 * climbs. The score lives in ToNext.LastScore, which is reset on Awake.
 */
using UnityEngine;

public class ChallengeThro : MonoBehaviour {

	public float timerCount = 35;
	public tk2dTextMesh timerText;
	public tk2dTextMesh scoreText;
	public tk2dTextMesh levelText;
	public GameObject animationObject;
	public AudioClip throAudio, endAudio, threeCrowd;
	private static float timeLeft;
	public AudioSource audio;
	public AudioClip musicClip;
	public MoveHoopAnim hoopAnim;
	private int lastAddScore;

	public bool isNoColliderr = true, isNeedAddTime = true, isNeedAddSpeed = true;

	// Use this for initialization
	void Awake () {
		ToNext.Reset ();
	}

	void Start () {
		scoreText.text = ToNext.LastScore + "";
		scoreText.Commit ();
		if (ToNext.IS_MUSIC) {
			audio.clip = musicClip;
			audio.loop = true;
			audio.Play ();
		}
	}

	private void playSound(AudioClip source) {
		if (ToNext.IS_EFFECT && audio && source) {
			audio.PlayOneShot(source);
		}
	}

	void Update () {
		if (audio.isPlaying && !ToNext.IS_MUSIC) {
			audio.Pause ();
		} else if(!audio.isPlaying && ToNext.IS_MUSIC){
			audio.Play ();
		}
		if (Pause.IS_RUN) {
			// Remaining time is timerCount minus time since the scene loaded, so raising
			// timerCount extends play: 35 - 30 leaves 5, and a clean shot leaves 11. Paused time is
			// given back below.
			timeLeft = timerCount - Time.timeSinceLevelLoad;
			timerText.text = timeLeft + "";
			timerText.Commit ();
			if (timeLeft<=5 && timerText.color != Color.red) {
				timerText.color = Color.red;
			}
			if (timerText.color != Color.white && timeLeft>5) {
				timerText.color = Color.white;
			}
			// The round ends below 0.1 seconds, not at zero. ToNext is reset before scene 0 loads.
			if (timeLeft < 0.1) {
				ToNext.Reset();
				Application.LoadLevel(0);
			}
		}
		else{
			// While paused, timerCount grows by the frame time, so the remaining time stays the
			// same.
			timerCount += Time.deltaTime;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Clearing IS_READY means a shot counts only once, and later entries are ignored until it
		// is true again.
		if (!UpTrigger.IS_READY) {
			return;
		}
		UpTrigger.IS_READY = false;
		// False gives 2 points and 4 seconds, then the flag is set back to true. True gives 3
		// points and 6 seconds.
		if (!isNoColliderr) {
			ToNext.LastScore+=2;
			isNoColliderr = true;
			if(isNeedAddTime){
				timerCount+=4;
			}
		}
		else{
			ToNext.LastScore+=3;
			if(isNeedAddTime){
				timerCount+=6;
			}
		}
		if (isNeedAddSpeed) {
			// For example, with lastAddScore at 0, a score of 21 adds 0.1 to speed and becomes the
			// new base, so the next step needs 41.
			if(ToNext.LastScore-lastAddScore>=20){
				lastAddScore = ToNext.LastScore;
				hoopAnim.speed+=0.1f;
			}
		}
		scoreText.text = ToNext.LastScore+"";
		scoreText.Commit ();
		other.gameObject.name = "Dead Ball";
		playSound (throAudio);
	}
}
