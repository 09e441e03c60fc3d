/*
 * A health refill prompt that also offers to continue without refilling. Show(Action) stores the
 * continue callback and slides the view in without passing the callback on. The purchase flow
 * matches the plain health screen at 3 coins. Closing goes through the root's back stack instead
 * of Hide, so it runs whatever action sits on top of that stack.
 */
using UnityEngine;
using System;

namespace GenericMenus{
	public class GM_UIHealthSuggestionScreenController : GM_UIView {
			
		[SerializeField]
		TextMesh msgTxt;
		
		Action continueButton;
		
		void Update(){
			
			if(HealthManager.HealthPercentage==1f){
				
				msgTxt.text = "Your health is currently full";
				
			}else{
				
				msgTxt.text = "Your health will fill in "+((int)(HealthManager.RemainingSeconds/60f)+1)+" minutes";
			}
			
		}
		
		/// <summary>
		/// Overrides the base Show(Action), whose parameter is an on-shown callback; here it is
		/// kept for the continue button instead.
		/// </summary>
		public override void Show(System.Action continuePressed)
		{
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "HealthRefill");
			continueButton = continuePressed;
			base.Show();
		}
		
		
		void OnCancelPressed(){
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Cancel");
			GM_UIRootController.OnBackPressed();
			
		}
		
		void OnHealthRefillPressed(){
			
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "RefillNow");
			if(Constants.getPlayerCoins() >= 3 && HealthManager.HealthPercentage < 1f){
				
				
				GM_UILoadingScreenController.ShowLoadingScreen("Purchasing");
				
				ServerCallHandler.BuyRefill(this,1,delegate(ServerConstants.ResponceStatusCodes code,string msg, int itemID) {	
						
					switch(code){
						
					case ServerConstants.ResponceStatusCodes.Success:
						
						HealthManager.FillHealth();						
						Constants.decrementPlayerCoins(3);						
						GameObject.FindObjectOfType<GM_UIRootController>().SendMessage("UpdateCash");
						GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Success");
						// Pops and runs the top back action rather than hiding this view directly.
						GM_UIRootController.OnBackPressed();
						break;
						
						
					case ServerConstants.ResponceStatusCodes.StoreNotEnoughGold:
						
						GM_UIRootController.OnBackPressed();
						GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
						GM_UIRootController.ShowInAppScreen();	
						break;
						
					default:
						GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");			
						GM_UIErrorScreenController.ShowErrorScreen(msg, delegate{OnHealthRefillPressed();});
						break;
						
					}
					
					GM_UILoadingScreenController.HideLoadingScreen();
		
					
				});
				
			}else if(Constants.getPlayerCoins() < 3){
				
				GM_UIRootController.OnBackPressed();
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
				GM_UIRootController.ShowInAppScreen();	
			}
			
		}
		
		/// <summary>
		/// continueButton must have been set by Show(Action) before this runs.
		/// </summary>
		void OnContinuePressed(){
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Continue");
			continueButton();
			
		}
	}
}
