/*
 * Shows stamina refill status and buys a refill through the server for 10 coins, rebuilding the
 * message every frame. A purchase is attempted only when the local coin count is at least 10 and
 * stamina is not full. With fewer coins the dialog hides and the in-app store opens; with full
 * stamina only the log entry happens.
 */
using UnityEngine;

namespace GenericMenus{
	public class GM_UIEnergyScreenController : GM_UIView {
			
		[SerializeField]
		TextMesh msgTxt;
		
		void Update(){
			
			if(StaminaManager.StaminaPercentage==1f){
				
				msgTxt.text = "Your stamina is currently full";
				
			}else{
				
				// Minutes round up: 90 seconds gives 1 + 1 = 2, and exactly 120 gives 3.
				msgTxt.text = "Your stamina will increase in "+((int)(StaminaManager.TimeTillNextStamina/60f)+1)+" minutes";
				
			}
			
		}
		
		void OnCancelPressed(){
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Cancel");
			GM_UIRootController.OnBackPressed();
		}
		
		void OnEnergyRefillPressed(){
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "RefillNow");
			
			if(Constants.getPlayerCoins() >= 10 && StaminaManager.StaminaPercentage < 1f){
				
				GM_UILoadingScreenController.ShowLoadingScreen("Purchasing");
				
				ServerCallHandler.BuyRefill(this, 3,delegate(ServerConstants.ResponceStatusCodes code,string msg, int itemID) {
					
					switch(code){
						
					case ServerConstants.ResponceStatusCodes.Success:
						
						StaminaManager.FillStamina();
																
						Constants.decrementPlayerCoins(10);
						
						// The message is sent by name, so the root's UpdateCash method must keep
						// that name.
						GameObject.FindObjectOfType<GM_UIRootController>().SendMessage("UpdateCash");
						
						Hide();
						GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Success");
						break;
						
					case ServerConstants.ResponceStatusCodes.StoreNotEnoughGold:							
						
						Hide();
						
						GM_UIRootController.ShowInAppScreen();
						GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
						break;
						default:
						
						// Retry reruns this whole handler, including its coin and stamina checks.
						GM_UIErrorScreenController.ShowErrorScreen(msg, delegate {OnEnergyRefillPressed();});
						GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
						break;
						
					}
					
					// Runs after every branch of the switch, so the loading screen closes whatever
					// the response.
					GM_UILoadingScreenController.HideLoadingScreen();
		
					
				});
				
			}else if(Constants.getPlayerCoins() < 10){
				
				Hide();
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
				GM_UIRootController.ShowInAppScreen();
			
			}
			
		}
	}
}
