using UnityEngine;
using System.Collections.Generic;
using GenericMenus;

/// <summary>
/// The news screen: one GangWarSlots_NewsUI row per news item. The first item fills the row
/// prefab itself; each further item gets a clone added at the end of the scroll list.
/// </summary>
public class NewsViewHandler : GM_UIView {

	[SerializeField] tk2dUIScrollableArea scrollableArea;
	[SerializeField] GangWarSlots_NewsUI prefabForNews;

	List<GameObject> addedRows = new List<GameObject>();

	public void Show(List<NewsBO> news) {
		foreach(GameObject row in addedRows) {
			Destroy(row);
		}
		addedRows.Clear();

		prefabForNews.gameObject.SetActive(news.Count > 0);
		if(news.Count > 0) {
			prefabForNews.Setup(news[0]);
		}
		for(int i = 1; i < news.Count; i++) {
			tk2dUILayout layout = (tk2dUILayout)Instantiate(prefabForNews.GetComponent<tk2dUILayout>());
			scrollableArea.ContentLayoutContainer.AddLayoutAtIndex(layout, tk2dUILayoutItem.FixedSizeLayoutItem(),
			                                                       scrollableArea.ContentLayoutContainer.ItemCount);
			layout.gameObject.SetActive(true);
			layout.GetComponent<GangWarSlots_NewsUI>().Setup(news[i]);
			addedRows.Add(layout.gameObject);
		}
		base.Show();
	}
}
