using UnityEngine;
using System.Collections;



/// <summary>
/// intro anim script: animates the intro text
/// </summary>
public class IntroAnimScript : MonoBehaviour
{
		#region private void Start ()
		private const float ANIM_TIME = 0.65f ;
		public TextMesh txtCounter ;	// counter text obj

		private void Start ()
		{
				StartCoroutine (animRoutine ()) ;
		}

		IEnumerator animRoutine ()
		{ 
				int c = 3 ;

				// Runs four times (3, 2, 1, then "GO!" at zero) at 0.65 s each, so about 2.6 s in
				// all.
				while (c > - 1) {

						// show the current counter value
						if (c != 0)
								txtCounter.text = c.ToString () ;
						else
								txtCounter.text = "GO!" ;

						// little anim for the counter text
						LeanTween.scale (txtCounter.gameObject, Vector3.one, ANIM_TIME).setEase (LeanTweenType.easeOutBack) ;
			
						yield return new WaitForSeconds (ANIM_TIME) ;
			
						// Shrink back to zero so the next value pops in again.
						txtCounter.gameObject.transform.localScale = Vector3.zero ;

						c-- ;
				}

				gameObject.SetActive (false) ;
		}
		#endregion
}
