/*
 * Shows a message on a TextMesh and tweens the screen to position 0; pressing retry runs the
 * stored action, clears it, and tweens to position 1.
 */
using UnityEngine;
using System;

public class ErrorScreenHandler : MonoBehaviour {

	[SerializeField] private TextMesh errorTxt;
	
	private Action retryCall = delegate{};
	
	public void ShowErrorScreen(string message , Action retryFunction){
		errorTxt.text = message;
		retryCall = retryFunction;
		
		GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0);
	}
	
	public void HideErrorScreen(){
		retryCall = delegate{};
		GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1);
	}
	
	private void ErrorRetryPressed(){
		retryCall();
		HideErrorScreen();
	}
}
