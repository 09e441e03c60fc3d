/*
 * Fills a score box: it hides every icon under userIconParent, shows the child whose name equals
 * the user id, and sets the rank and prize text.
 */
using UnityEngine;

public class ScoreBoxScript : MonoBehaviour {

	public GameObject userIconParent;
	public TextMesh txtRank;
	public TextMesh txtPrize;

	GameObject currentIcon;

	public void setScoreBox(int userId, string pRank, string pPrize)
	{
		foreach (Transform ch in userIconParent.transform) {
			ch.gameObject.SetActive(false);
		}
		currentIcon = userIconParent.transform.FindChild(userId.ToString()).gameObject;
		currentIcon.SetActive(true);

		txtRank.text = pRank;
		txtPrize.text = pPrize;
	}
}
