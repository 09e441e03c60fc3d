/*
 * A single loading overlay whose text cycles one, two and three trailing dots once per second,
 * from a coroutine started in Awake that this class never stops. The static Show calls set the
 * message and write it at once, so new text appears without waiting for the next tick. The dots
 * then resume on the coroutine's own schedule.
 */
using UnityEngine;
using System.Collections;

namespace GenericMenus{
	
	public class GM_UILoadingScreenController : GM_UIView {
		
		[SerializeField]
		TextMesh loading;
		
		string message = "Loading";
		
		static GM_UILoadingScreenController instance;



		protected override void Awake ()
		{
			base.Awake ();
			instance = this;
			StartCoroutine(LoadingAnim());
		}

		IEnumerator LoadingAnim(){
						
			while(true) {
				loading.text = message + ".";
				yield return new WaitForSeconds(1);
				
				loading.text = message + "..";
				yield return new WaitForSeconds(1);
				
				loading.text = message + "...";
				yield return new WaitForSeconds(1);
			}
			
		}

		
		#region Static Methods
		
		public static void ShowLoadingScreen(){
			if(instance != null){
				
				instance.message = "Loading";
				instance.loading.text = instance.message;
				
				instance.Show();
				
			}
		}
		
		public static void ShowLoadingScreen(string msg){
			
			if(instance != null){
				
				instance.message = msg;
				instance.loading.text = msg;
				
				instance.Show();
				
			}
			
		}
		
		public static void HideLoadingScreen(){
			
			if(instance != null){
			
				instance.Hide();
				
			}
			
		}
		#endregion
		
		
	

	}
}
