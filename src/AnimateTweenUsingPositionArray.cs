/*
 * Tweens this object's local position to one of the points in positionTarget, chosen by index,
 * using iTween with a shared duration and easing. Each move first stops any tween already running
 * on the object, so a new request replaces the old one. Indexes outside the array are silently
 * ignored. Zero-delay moves without a callback start at once. Delayed moves and callback moves run
 * through a coroutine that waits, tweens, waits time seconds, runs the callback and can then
 * deactivate the object.
 */
using UnityEngine;
using System.Collections;
using System;

public class AnimateTweenUsingPositionArray : MonoBehaviour {

	public Vector3[] positionTarget;
		
	public float  time = 1f;
	
	public iTween.EaseType easetype = iTween.EaseType.easeOutExpo;

	public void MoveToPostion(int i){

		MoveToPostion (i, false, 0);
	}

	public void MoveToPostion(int i ,bool shouldDisableAfterFinish, float delay){
		
		if(i < positionTarget.Length && i >=0){
			if(delay == 0){
				
				startWithoutDelay(i, shouldDisableAfterFinish);
			}else{
				StartCoroutine(startAfterDelay(i, shouldDisableAfterFinish,delay, delegate {}));
			}
		}
		
	}

	public void MoveToPostion(int i ,bool shouldDisableAfterFinish, float delay, Action onComplete){
		
		if(i < positionTarget.Length && i >=0){
			StartCoroutine(startAfterDelay(i, shouldDisableAfterFinish,delay, onComplete));
		}
		
	}
		
	/// <summary>
	/// The callback fires after waiting time seconds, not from iTween's own completion event.
	/// </summary>
	IEnumerator startAfterDelay(int i,bool shouldDisable, float delay, System.Action onComplete){
	
		yield return new WaitForSeconds(delay);

		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject,iTween.Hash("position",positionTarget[i],
		                                     "time",time,"islocal",true,"easetype", easetype));

		yield return new WaitForSeconds(time);
		
		onComplete();
		
		if(shouldDisable)
			gameObject.SetActive(false);
		
	}

	void startWithoutDelay(int i ,bool shouldDisable){
		
		iTween.Stop(gameObject);
		
		if(shouldDisable){
			
			// When the tween ends, iTween sends the "disable" message, which reaches the disable
			// method below.
			iTween.MoveTo(gameObject,iTween.Hash("position",positionTarget[i],
			                                     "time",time,"islocal",true,"easetype", easetype,"oncomplete", "disable"));
		}else{
			
			iTween.MoveTo(gameObject,iTween.Hash("position",positionTarget[i],
			                                     "time",time,"islocal",true,"easetype", easetype));
		}
		
	}

	void disable(){
			
		gameObject.SetActive(false);
		
	}
}
