using UnityEngine;

/// <summary>
/// A floating text spawned by EyeCandyManager: shows the text in the color, rises RISE units and
/// is removed.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class TextEffectScript : MonoBehaviour
{
	private const float RISE = 60f;
	private const float RISE_TIME = 0.75f;

	public void animate(string pText, Color pColor)
	{
		TextMesh txt = GetComponent<TextMesh>();
		txt.text = pText;
		txt.color = pColor;
		LeanTween.moveY(gameObject, transform.position.y + RISE, RISE_TIME).setOnComplete(() => {
			Destroy(gameObject);
		});
	}
}
