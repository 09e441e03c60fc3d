/*
 * Asks the assigned root controller to bring targetScreen into view when onButtonPressed runs.
 */
using UnityEngine;
namespace GenericMenus{
public class GM_ScreenSwitchButton : MonoBehaviour {
		
		[SerializeField]
		GM_UIRootController root;
		[SerializeField]
		GM_UIConstants.UI_Screens targetScreen;
		
		void onButtonPressed(){
			
			root.BringScreenInView(targetScreen);
		}

}
}
