/*
 * Shows health refill status and buys a refill through the server for 3 coins, rebuilding the
 * message every frame. A purchase is attempted only when the local coin count is at least 3 and
 * health is not full. With fewer coins the dialog hides and the in-app store opens; with full
 * health only the log entry happens.
 */
using UnityEngine;

namespace GenericMenus{
	public class GM_UIHealthScreenController : GM_UIView {
			
		[SerializeField]
		TextMesh msgTxt;
		
		void Update(){
			
			if(HealthManager.HealthPercentage==1f){
				
				msgTxt.text = "Your health is currently full";
				
			}else{
				
				// Minutes round up: 30 seconds left gives 0 + 1 = 1 minute, and exactly 60 gives
				// 2.
				msgTxt.text = "Your health will increase in "+((int)(HealthManager.RemainingSeconds/60f)+1)+" minutes";
				
			}
			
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
						// Coins are deducted locally only after the server reports success.
						Constants.decrementPlayerCoins(3);						
						GameObject.FindObjectOfType<GM_UIRootController>().SendMessage("UpdateCash");						
						Hide();
						GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Success");
						break;
						
						
					case ServerConstants.ResponceStatusCodes.StoreNotEnoughGold:
						
						Hide();
						GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
						GM_UIRootController.ShowInAppScreen();	
						break;
						
					default:
						GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");						
						// Retry reruns this handler, so the coin and health checks are repeated.
						GM_UIErrorScreenController.ShowErrorScreen(msg, delegate{OnHealthRefillPressed();});
						break;
						
					}
					
					GM_UILoadingScreenController.HideLoadingScreen();
		
					
				});
				
			}else if(Constants.getPlayerCoins() < 3){
				
				Hide();
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
				GM_UIRootController.ShowInAppScreen();	
			}
			
		}
	}
}
