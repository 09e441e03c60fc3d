using System.Collections;
using UnityEngine;

public class EyeCandyManager : MonoBehaviour
{
    public PowAnimScript powPrefab;							// Prefab of PowAnimScript
    public Transform[] powTransforms;						// Array of transform attached for Pows
    public int powPoolSize;									// number of pows to pool
    public float powDelay;									// time interval in type of pow effect

    public TextEffectScript txtPrefab;						// Prefab of TextEffectScript
    public Transform[] txtTransforms;						// Array of transform attached for text effects
    public int txtPoolSize;									// number of text effects to pool
    public float txtDelay;									// time interval in type of text effect

	public ThrowItemScript throwItemPrefab;					// Prefab of ThrowItemScript
	public Transform start;									// Start of throw item
	public Transform end;									// end of throw item
	public int tiPoolSize;									// pool size of throw items

    public static EyeCandyManager Instance { get; private set; }  // a static reference to self class

    // Use this for initialization
    private void Awake()
    {
        // Only the pow prefab is pooled here; text and throw prefabs are spawned without a
        // CreatePool call in this class.
        Instance = this;
        powPrefab.CreatePool(powPoolSize);
    }

    /// <summary>
    /// Play Pow animation.
    /// </summary>
    /// <param name="quantity">number of pow effects to play</param>
    /// <param name="pColor">color of spinner</param>
    /// <param name="spinner">the spinner that used</param>
    public void playPowAnimation(int quantity, Color pColor, SpinnerScript spinner)
    {
        StartCoroutine(powRoutine(quantity, pColor, spinner));
    }

    /// <summary>
    /// Spawns one pow per step, waiting powDelay between them; quantity must not exceed
    /// powTransforms.Length or indexing throws.
    /// </summary>
    IEnumerator powRoutine(int pQuantity, Color pColor, SpinnerScript spinner)
    {
        for (int i = 0; i < pQuantity; i++)
        {
            var pos = powTransforms[i].position;
            // Mirrors the anchor across x = 0 for the opponent so effects land on that side.
            pos.x *= GPC.isOpponent(spinner) ? -1 : 1;
            var pow = powPrefab.Spawn(pos);
            pow.animate(pColor);
            yield return new WaitForSeconds(powDelay);
        }
    }

    public void playTextAnimation(string txt, int quantity, Color pColor, SpinnerScript spinner)
    {
        StartCoroutine(txtRoutine(txt, quantity, pColor, spinner));
    }

    /// <summary>
    /// quantity must not exceed txtTransforms.Length.
    /// </summary>
    IEnumerator txtRoutine(string txt, int pQuantity, Color pColor, SpinnerScript spinner)
    {
        for (int i = 0; i < pQuantity; i++)
        {
            var pos = txtTransforms[i].position;
            // The sign here is the reverse of the pow routine: text appears on the spinner's own
            // side.
            pos.x *= GPC.isOpponent(spinner) ? 1 : -1;
            var txtEffect = txtPrefab.Spawn(pos);
            txtEffect.animate(txt, pColor);
            yield return new WaitForSeconds(txtDelay);
        }
    }

	/// <summary>
	/// The local spinner throws from start to end, the opponent from end to start; the last
	/// argument carries the matching direction sign.
	/// </summary>
	public void throwItem(string itemId, SpinnerScript spinner)
	{
		var ti = throwItemPrefab.Spawn(start.position);
		if(!GPC.isOpponent(spinner))
			ti.throwItem(itemId, start.position, end.position, -1f);
		else
			ti.throwItem(itemId, end.position, start.position, 1f);	
	}
}
