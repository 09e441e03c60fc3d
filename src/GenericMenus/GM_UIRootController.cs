/*
 * Drives the menu: it slides a screens view between positions named by the screen enum, shows the
 * top bar and refill dialogs, and keeps a stack of back actions. Opening a screen or dialog pushes
 * the action that closes it. A back press pops and runs the newest action, or quits the
 * application when the stack is empty. The static instance is set in Start, so static members that
 * skip the null check need Start to have run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace GenericMenus{

	public class GM_UIRootController : MonoBehaviour {
	
		static GM_UIRootController instance;
		
		[SerializeField]
		protected GM_UITopBarController topBar;
		
		[SerializeField]
		GM_UIView screens;
		
		[SerializeField]
		GM_UIEnergyScreenController energyScreen;
		
		[SerializeField]
		GM_UIHealthScreenController healthScreen;
		
		Stack<System.Action> backButtonActions = new Stack<System.Action>();
		
		
		public virtual void Start(){
			instance = this;
			BringScreenInView(GM_UIConstants.UI_Screens.MAIN);
			
			topBar.Show(0.7f);
			
			GM_UIConstants.UserLevelInfo levelInfo = GM_UIConstants.getUserLevelInfo();
			
			// This is progress within the level: with the default info, (6 - 0) / (10 - 0) = 0.6
			// of the bar.
			topBar.UpdateLevelUI(levelInfo.USER_LEVEL,(float)(levelInfo.USER_LEVEL_CURRENT_XP - levelInfo.USER_LEVEL_MIN_XP)/(float)(levelInfo.USER_LEVEL_MAX_XP - levelInfo.USER_LEVEL_MIN_XP));
			
			UpdateCash();
			
		}
		
		/// <summary>
		/// The subscription is removed on disable, so a disabled root does not react to back
		/// presses.
		/// </summary>
		public virtual void OnEnable(){
			
			GM_UITopBarController.onBackPressed += onTopBarBackPressed;
			
		}
		
		public virtual void OnDisable(){
			
			GM_UITopBarController.onBackPressed -= onTopBarBackPressed;
			
		}
		
		public virtual void BringScreenInView(GM_UIConstants.UI_Screens screen){
			
			// The enum value is the index into the view's positions, so MAIN moves to position 1.
			screens.MoveScreenToPosition((int)screen);
			
			switch(screen){
				
			case GM_UIConstants.UI_Screens.STORE:
				
				PushBackButtonEventForScreen(delegate {
						
					screens.	MoveScreenToPosition((int)GM_UIConstants.UI_Screens.MAIN);
					
					});
				
				break;
				
			case GM_UIConstants.UI_Screens.GAMEPLAY:
				
				// Gameplay is reached by loading a scene through LoadingScene rather than by a
				// slide.
				SwitchScreenScript.Target = "SlotsGameplay";
				Application.LoadLevel("LoadingScene");
				
				break;
				
			}
			
		}
		
		public static void PushBackButtonEventForScreen(Action backFunction)
		{			
			instance.backButtonActions.Push(backFunction);
		}
		
		public static void ShowInAppScreen(){
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "IAPStore");
			instance.topBar.onTopBarInappPressed();
		}
		
		/// <summary>
		/// Swaps the top action for a new one, or just pushes when the stack is empty.
		/// </summary>
		public static void ReplaceBackButtonEventForScreen(Action backFunction){
			
			if(instance.backButtonActions.Count > 0){
				instance.backButtonActions.Pop();
			}
			
				instance.backButtonActions.Push(backFunction);

			
		}
		
		void onTopBarBackPressed(){
			
			if(backButtonActions.Count > 0){
				
				backButtonActions.Pop()();
				
			}else{
				
				Application.Quit();
				
			}
			
		}
		
		public void UpdateCash(){
			
			topBar.UpdateCash(GM_UIConstants.getUserCash());
		}
		
		public void ShowEnergyRefillScreen(){
			
			energyScreen.Show();
			
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "StaminaRefill");
			
			PushBackButtonEventForScreen(delegate {
				
				energyScreen.Hide();
				
			});
			
			
		}
		
		public void ShowHealthRefillScreen(){
			
			healthScreen.Show();
			
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "HealthRefill");
			
			PushBackButtonEventForScreen(delegate {
				
				healthScreen.Hide();
				
			});
			
			
		}
		
		public static void OnBackPressed() {
			
			if(instance != null){
				
				instance.onTopBarBackPressed();
				
			}
			
		}
	}
}
