// Stand-in for 2D Toolkit (tk2d): the sprite, button, UI item, text input and
// scrollable list classes the scripts use. Art is not drawn; a sprite keeps the name it was set to.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	tk2dSpriteDefinition currentSprite = new tk2dSpriteDefinition();

	public tk2dSpriteDefinition CurrentSprite {
		get { return currentSprite; }
	}

	public void SetSprite(string spriteName)
	{
		currentSprite = new tk2dSpriteDefinition();
		currentSprite.name = spriteName;
	}
}

public class tk2dButton : MonoBehaviour
{
	public string buttonDownSprite = "button_down";
	public string buttonUpSprite = "button_up";
}

public class tk2dUIItem : MonoBehaviour
{
	public event System.Action OnClick;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	/// <summary>
	/// A tap (the host's or a test's): fires only while the object is active, this item enabled and
	/// its collider, if it has one, enabled. Raises OnClick, then sends the message to the target.
	/// </summary>
	public bool Tap()
	{
		if (!enabled || !gameObject.activeInHierarchy || (collider != null && !collider.enabled))
			return false;
		if (OnClick != null)
			OnClick();
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

public class tk2dUITextInput : MonoBehaviour
{
	public string Text = "";
}

public class tk2dUILayout : MonoBehaviour
{
	// Local bounds of the row: its height is bMax.y - bMin.y.
	public Vector3 bMin = new Vector3(0, -1, 0);
	public Vector3 bMax = new Vector3(1, 0, 0);
}

public class tk2dUILayoutItem
{
	public tk2dUILayout layout;

	public static tk2dUILayoutItem FixedSizeLayoutItem()
	{
		return new tk2dUILayoutItem();
	}
}

/// <summary>
/// A vertical list: each added layout is parented under this transform and the rows are stacked
/// downwards in list order by their heights.
/// </summary>
public class tk2dUILayoutContainer : tk2dUILayout
{
	List<tk2dUILayoutItem> layoutItems = new List<tk2dUILayoutItem>();

	public int ItemCount {
		get { return layoutItems.Count; }
	}

	public void AddLayoutAtIndex(tk2dUILayout layout, tk2dUILayoutItem item, int index)
	{
		item.layout = layout;
		layoutItems.Insert(index, item);
		layout.transform.parent = transform;
		float y = 0;
		foreach (tk2dUILayoutItem it in layoutItems) {
			if (it.layout == null)
				continue;
			Vector3 p = it.layout.transform.localPosition;
			p.y = -y - it.layout.bMax.y;
			it.layout.transform.localPosition = p;
			y += it.layout.bMax.y - it.layout.bMin.y;
		}
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	[SerializeField] tk2dUILayoutContainer contentLayoutContainer;

	public tk2dUILayoutContainer ContentLayoutContainer {
		get { return contentLayoutContainer; }
		set { contentLayoutContainer = value; }
	}
}
