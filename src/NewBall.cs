/*
 * Spawns a basketball at a launch point, adds a TBDrag component to it, and throws it when that
 * drag ends, when the ball leaves the drag area, or when Player1 is pressed. A throw sets the
 * velocity from yVel and zVel in the space of either the camera or the ball after it is turned to
 * face the basket, and it switches gravity on. Two seconds later a replacement ball is spawned and
 * the thrown one is destroyed. With multiple camera positions, the camera eases every frame toward
 * cameraEndPos. All of this only runs while Pause.IS_RUN is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class NewBall : MonoBehaviour {
	public Transform[] ballLunchpos;
	public Transform[] cameraPos;
	public Transform[] cmaeraUpPos ;
	public Rigidbody basektBall,currentBall;
	public GameObject basket;
	public AudioClip shotAudio;
	public Camera rayCamer;
	public float zVel, yVel, smooth=3f;
	public bool isMultipleCamerPostion ,canControl;
	public int startPostion;
	private int count;
	private TBDrag dragComponent;
	private Rect dragArea;
	public AudioSource audio;
	public AudioClip startAudio;
	private bool isCameraMove;
	private Transform cameraEndPos ;
	void Awake(){
		// An empty object holds the camera's starting pose as the easing target; fireBall later
		// points this field at a scene transform instead.
		cameraEndPos=new GameObject().transform;
		if(isMultipleCamerPostion){
			if(rayCamer==null){
				rayCamer=Camera.main;
			}
			rayCamer.transform.position=cameraPos[startPostion].position;
			rayCamer.transform.rotation=cameraPos[startPostion].rotation;
			cameraEndPos.position=rayCamer.transform.position;
			cameraEndPos.rotation=rayCamer.transform.rotation;
		}
	}
	void playSound(AudioClip source){
		if(ToNext.IS_EFFECT&&audio&&source)
			audio.PlayOneShot(source);
	}
	void Start () {
		// The area is a square of screen width from the bottom-left corner. On a 720x1280 screen
		// it covers y 0 to 720, so a ball dragged higher than that is thrown.
		dragArea=new Rect(0f,0,Screen.width,Screen.width);
		currentBall=(Rigidbody)Instantiate(basektBall,ballLunchpos[startPostion].position,ballLunchpos[startPostion].rotation);
		dragComponent=currentBall.gameObject.AddComponent<TBDrag>();
		playSound(startAudio);
	}
	
	// Update is called once per frame
	void Update () {
		if(Pause.IS_RUN){
			if(dragComponent.Dragging){
				// canControl latches once a drag starts, so the moment Dragging turns false the
				// ball is fired.
				canControl=true;
			}
			if(canControl){
				Vector3 rectPos=Camera.main.WorldToScreenPoint(currentBall.transform.position);
				if(!dragArea.Contains(new Vector2(rectPos.x,rectPos.y))){
					dragComponent.EndDrag();
					fireBall();
				}
				else if(!dragComponent.Dragging)
				{
					
					fireBall();
				}
			}
			// After fireBall destroys the component, Unity's null check on it is false until
			// makeBall adds a new one, so the button cannot refire during the wait.
			if(Input.GetButtonDown("Player1")&&dragComponent){
				
				fireBall();
			}
			if(isMultipleCamerPostion){
				
				// Each frame covers a fraction of the remaining gap. At smooth 3 and 60 fps that
				// is about 5%.
				rayCamer.transform.position=Vector3.Lerp(rayCamer.transform.position,cameraEndPos.position,Time.deltaTime*smooth);
				rayCamer.transform.rotation=Quaternion.Slerp(rayCamer.transform.rotation,cameraEndPos.rotation,Time.deltaTime*smooth);
			}
		}
	}
	private void fireBall(){
		canControl=false;
		// Removing the drag component at once keeps it off the ball before the velocity is set.
		DestroyImmediate(dragComponent);
		if(isMultipleCamerPostion){
			
			cameraEndPos=cmaeraUpPos[startPostion];
			// Facing the basket makes zVel push toward it and yVel push along the ball's own up
			// axis.
			currentBall.transform.LookAt(basket.transform);
			currentBall.velocity=currentBall.transform.TransformDirection(0,yVel,zVel);
			
		}
		else{
			currentBall.velocity=Camera.main.transform.TransformDirection(0,yVel,zVel);
			
		}
		currentBall.useGravity=true;
		StartCoroutine(makeBall());
		// The GameObject is captured now because makeBall replaces currentBall.
		StartCoroutine(destroyBall(currentBall.gameObject));
		playSound(shotAudio);
		
	}
	
	/// <summary>
	/// Both coroutines wait 2 seconds, so the new ball appears as the old one is removed. Clearing
	/// IS_READY means the new ball must pass UpTrigger again before it can score, and the scorer's
	/// isNoColliderr is set back, as the new ball has touched nothing yet.
	/// </summary>
	IEnumerator  makeBall(){
		yield return new WaitForSeconds(2);
		UpTrigger.IS_READY=false;
		Thro thro=FindObjectOfType<Thro>();
		if(thro)
			thro.isNoColliderr=true;
		ChallengeThro challengeThro=FindObjectOfType<ChallengeThro>();
		if(challengeThro)
			challengeThro.isNoColliderr=true;
		currentBall=(Rigidbody)Instantiate(basektBall,ballLunchpos[startPostion].position,ballLunchpos[startPostion].rotation);
		dragComponent=currentBall.gameObject.AddComponent<TBDrag>();
	}
	IEnumerator destroyBall(GameObject destroyball){
		yield return new WaitForSeconds(2);
		Destroy(destroyball);
	}
}
