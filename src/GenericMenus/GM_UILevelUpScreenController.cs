/*
 * Fills in the level and coins earned, then slides the view in; cancel slides it back out.
 */
using UnityEngine;

namespace GenericMenus{
	public class GM_UILevelUpScreenController : GM_UIView {
		
		[SerializeField]
		TextMesh lvlTxt;
		
		[SerializeField]
		TextMesh coinTxt;
						
		void OnCancelPressed(){
			
			Hide();
			
		}
		
		public void Show(int level, int coinEarned){
			
			lvlTxt.text =level.ToString();
			coinTxt.text = coinEarned.ToString();
			
			Show ();
			
		}
	}
}
