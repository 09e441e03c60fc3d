/*
 * Top bar that scales health, stamina and level bars along x and shows the cash count. Health and
 * stamina fractions come from replaceable static delegates read every frame. The back press is
 * forwarded through a static delegate that the root controller subscribes to. The in-app button
 * shows the store and pushes a back action that hides it.
 */
using UnityEngine;
using System.Collections;
using System;

namespace GenericMenus{
	public class GM_UITopBarController : GM_UIView {
		
		private Vector3 healthBarScale = new Vector3 (1f, 1f, 1f),
						staminaScale = new Vector3 (1f, 1f, 1f);
		
		[SerializeField]
		private Transform
			healthBar,
			staminaBar,
			levelsBar;
		
		[SerializeField]
		private TextMesh
			levelText,
			cashText;
		
		[SerializeField]
		private InAppScreenHandler
			inAppScreen;
		
		private bool isAnimatingStamina;
		
		#region Change-able funcitons for Top bar
		
		public static Func<float> getHealthPercentage 	= delegate() { return 1f; };
		public static Func<float> getStaminaPercentage 	= delegate() { return 1f; };
		public static Action onBackPressed				= delegate() { ; };
		#endregion
		
		
		void Update(){
			
			healthBarScale.x = getHealthPercentage();
			healthBar.localScale = healthBarScale;
			
			// While the stamina animation runs, the flag stops this from overwriting the tweened
			// scale.
			if(!isAnimatingStamina){
				
				staminaScale.x = getStaminaPercentage();
				staminaBar.localScale = staminaScale;
				
			}
			
		}
		
		public void onTopBarInappPressed() {
			
			Debug.Log ("Showing In App");
			AdManager.ShowPHContent("iap_open");
			inAppScreen.Show();
			
			GM_UIRootController.PushBackButtonEventForScreen(delegate {
				inAppScreen.Hide();
			});
		}
		
		void onTopBarBackPressed(){
			onBackPressed();
		}
		
		public void UpdateLevelUI(int levelNumber, float xpBarPercentageFull){
			
			levelText.text = "Level: "+levelNumber;
			
			Vector3 temp = levelsBar.localScale;
			temp.x = xpBarPercentageFull;
			levelsBar.localScale = temp;
			
		}
		
		public void UpdateCash(int cashVal){
			
			cashText.text = cashVal.ToString();
			
		}
		
		public void UpdateCash(){
			
			UpdateCash(GM_UIConstants.getUserCash());
		}
		
		/// <summary>
		/// Shrinks the stamina bar by 0.1 of its scale over 2 seconds. It tints toward red in the
		/// first second and back toward white in the second, then calls onFinished.
		/// </summary>
		public void AnimateStamina(Action onFinished) {
			StartCoroutine(AnimateStaminaCoroutine(onFinished));
		}
		
		private IEnumerator AnimateStaminaCoroutine(Action onFinished) {
			isAnimatingStamina = true;
			tk2dSprite bar = staminaBar.GetComponent<tk2dSprite>();
			LeanTween.scaleX(staminaBar.gameObject, staminaBar.transform.localScale.x - 0.1f, 2);
			float t = 0;
			while (t < 1)
			{
				bar.color = Color.Lerp (bar.color, Color.red, t);
				t += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
			while (t < 2)
			{
				bar.color = Color.Lerp (bar.color, Color.white, t - 1);
				t += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
			// The colour is set exactly because the lerp loop can end short of white.
			bar.color = Color.white;
			isAnimatingStamina = false;
			onFinished();
		}
	}
}
