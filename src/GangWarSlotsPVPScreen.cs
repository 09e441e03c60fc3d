/*
 * Fills a scrollable PVP participant list. The first fighter is written into the existing prefab
 * row, and each further fighter gets a cloned row appended at the end of the layout container, one
 * every 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

using GenericMenus;

public class GangWarSlotsPVPScreen : GM_UIView {
	[SerializeField] public tk2dUIScrollableArea autoScrollableArea;
	[SerializeField] private GangWarSlots_ParticipantUI prefabForParticipant;
	[SerializeField] TextMesh participants;

	void onShowMoreButtonPressed(){
	}

	IEnumerator AddSomeItemsAuto(System.Collections.Generic.List<fightersBo> fighters)
	{
		// Add items ...
		int numToAdd = fighters.Count;
		// Index 0 is read directly, so fighters must hold at least one entry.
		prefabForParticipant.Setup(Constants.getNameFromItemID(fighters[0].selectedchracterId),fighters[0].name,fighters[0].Level , (int)fighters[0].GangId);
		for (int i = 1; i < numToAdd; ++i)
		{
			tk2dUILayout layout = (tk2dUILayout)(Instantiate(prefabForParticipant.GetComponent<tk2dUILayout>()));

			yield return new WaitForFixedUpdate();
			
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(layout, tk2dUILayoutItem.FixedSizeLayoutItem(), 
			                                                 autoScrollableArea.ContentLayoutContainer.ItemCount);
			
			// Must be active here
			layout.gameObject.SetActive(true);

			layout.transform.localPosition = new Vector3(0, layout.transform.localPosition.y, -0.01f);
			layout.GetComponent<GangWarSlots_ParticipantUI>().Setup(Constants.getNameFromItemID(fighters[i].selectedchracterId),fighters[i].name,fighters[i].Level , (int)fighters[i].GangId);
			// Hack, normally would use something more elegant than this
			yield return new WaitForSeconds(0.2f);
		}
	}


	public void Show(System.Collections.Generic.List<fightersBo> fighters , int t_Users) {
		// The displayed count comes from t_Users, not fighters.Count; base.Show runs right away,
		// so rows keep appearing while the screen is visible.
		participants.text = t_Users.ToString()+" PARTICIPANTS";
		StartCoroutine(AddSomeItemsAuto(fighters));

		base.Show ();
	}

}
