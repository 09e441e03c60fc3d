/*
 * On each enable, waits delay seconds and then tweens the local position to positionTarget, once
 * or ping-ponging forever if shouldLoop is set. The starting local position is captured in Awake.
 * When shouldResetOnDisable is set, the object snaps back there on disable, so the next enable
 * animates from the same start.
 */
using UnityEngine;
using System.Collections;

public class AnimatedMoveToPosition : MonoBehaviour {

	public Vector3 positionTarget;

	Vector3 positionOrignal;

	public bool shouldResetOnDisable = false;

	public bool shouldLoop = false;
		
	public float  time = 1f;
	
	public float delay = 0.1f;

	public bool shouldAnimate = true;
	
	public iTween.EaseType easetype = iTween.EaseType.linear;

	void Awake(){
		
		positionOrignal = transform.localPosition;

	}

	void OnEnable(){
		
		if(shouldAnimate){
			
			StartCoroutine(startAfterDelay());
			
		}else if (shouldResetOnDisable){
			
			// With animation off, the object jumps straight to the target instead.
			transform.localPosition = positionTarget;
			
		}
		
	}
	
	
	void OnDisable(){
		
		if(shouldResetOnDisable)
			transform.localPosition = positionOrignal;
		
	}
	
	IEnumerator startAfterDelay(){
		
		yield return new WaitForSeconds(delay);
		
		if(!shouldLoop){
			
			iTween.MoveTo(gameObject, iTween.Hash("position",positionTarget,
			                                     "time",time,"islocal",true,"easetype", easetype));
			
		}else{
			
			iTween.MoveTo(gameObject, iTween.Hash("position",positionTarget,
			                                      "time",time,"islocal",true,"easetype", easetype, "looptype", iTween.LoopType.pingPong));
		}
		
	}
	
}
