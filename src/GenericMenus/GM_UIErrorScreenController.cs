/*
 * A single modal error dialog with a message, an optional cancel button and a retry action. The
 * last instance to run Awake is stored in a static field, and the static Show and Hide calls do
 * nothing when none exists. Hiding resets the retry action to an empty delegate, so a stale retry
 * cannot run later.
 */
using UnityEngine;
using System;

namespace GenericMenus{
	public class GM_UIErrorScreenController : GM_UIView {
		
		System.Action retryCall = delegate {};
		
		static GM_UIErrorScreenController instance;
		
		[SerializeField]
		TextMesh errorTxt;
		
		[SerializeField]
		GameObject cancelButton;
		
		protected override void Awake ()
		{
			base.Awake ();
			
			instance = this;
			
		}
		
		public void ShowErrorScreenLocal(string message, bool shouldShowCancel, System.Action retryFunction){
			
			if(shouldShowCancel){
				
				cancelButton.SetActive(true);
				
			}else{
				
				cancelButton.SetActive(false);
				
			}
			
			errorTxt.text = message;
			retryCall = retryFunction;
			
			Show();
			
		}
		
		public void HideErrorScreenLocal(){
			
			retryCall = delegate {};
			
			Hide();
			
		}
		
		void ErrorRetryPressed(){
			
			// The hide runs before the retry, so a retry that reopens this dialog stays shown.
			System.Action call = retryCall;
			
			HideErrorScreen();
			
			call();
			
		}
		
		#region Static Methods
		public static void ShowErrorScreen(string message, System.Action retryFunction){
			ShowErrorScreen (message, true, retryFunction);
		}
		
		public static void ShowErrorScreen(string message, bool shouldShowCancel, System.Action retryFunction){
			if(instance != null){
				
				instance.ShowErrorScreenLocal(message,shouldShowCancel,retryFunction);
				
			}
			
		}
		
		public static void HideErrorScreen(){
			
			if(instance != null){
				
				instance.HideErrorScreenLocal();
				
			}
			
		}
		#endregion
	}
}
