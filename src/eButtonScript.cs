/*
 * A slot button whose sprite, x position, count label and enabled look are set by callers. Awake
 * caches the UI item, the label colour and the child sprites. A default item shows
 * defaultSpriteName at x 0, hides its count, and starts disabled. setButtonProperties shows the
 * child sprite named after the item id and places the button by energy cost. setCount shows the
 * count with a scale tween.
 */
using UnityEngine;
using System.Collections.Generic;

public class eButtonScript : MonoBehaviour {
    private const float TWEEN_TIME = 0.5f;
    
    /// <summary>
    /// Scale the count label tweens to in applyTween.
    /// </summary>
    private Vector3 TWEEN_VALUE = new Vector3(1.5f, 1.5f, 1.5f);

    /// <summary>
    /// The x position that energy equal to GPC.MAX_ENERGY maps to.
    /// </summary>
    private const float MAX_X_POS = 423;

    // --- Public Members --- //
    public string defaultSpriteName;
    [HideInInspector]
    public float defaultEnergyConsumption;
    public bool isDefaultItem;
    // -- Assets -- //
	public TextMesh txtCount;
    public GameObject spriteParent;
    public tk2dSprite baseButton;
    
    // -- Private Members -- //
    private List<tk2dSprite> sprites;
    private tk2dSprite currentSprite;
	/// <summary>
	/// Holds the label's starting colour so setUseState can restore it after greying.
	/// </summary>
	private Color txtColor;
    
    public tk2dUIItem btn;
	private SlotItemDO associatedItem;
    bool spritesSaved;
    void Awake()
    {
		btn = GetComponent<tk2dUIItem> ();
        txtColor = txtCount.color;
        saveSprites();
        if (isDefaultItem)
        {
            txtCount.gameObject.SetActive(false);
            setButtonProperties(defaultSpriteName, 0);
            setUseState(false);
        }
    }

	public tk2dUIItem UiItem  {
		get {
			return btn;
		}
	}

	public SlotItemDO SlotItem {
		get {
			return associatedItem;
		}
	}

	/// <summary>
	/// The item is kept so SlotItem can return it later.
	/// </summary>
	public void setButtonProperties(SlotItemDO item, int pCount)
    {
		associatedItem = item;
        saveSprites();
        
		// -- Loop through the sprites and set the requited Sprite active
        for (int i = 0; i < sprites.Count; i++)
        {
            // Every sprite is hidden, and the one whose name matches the id is remembered. If none
            // matches, currentSprite keeps its earlier value.
            sprites[i].gameObject.SetActive(false);
			if(sprites[i].name.Equals(item.itemId))
                currentSprite = sprites[i];
        }
		setPosition (item.energyConsumed);
        currentSprite.gameObject.SetActive(true);
        setCount(pCount);
    }

	public void setButtonProperties(string itemId, float energyConsumed)
	{
		saveSprites();
		
		// -- Loop through the sprites and set the requited Sprite active
		for (int i = 0; i < sprites.Count; i++)
		{
			sprites[i].gameObject.SetActive(false);
			if(sprites[i].name.Equals(itemId))
				currentSprite = sprites[i];
		}
		setPosition (energyConsumed);
		currentSprite.gameObject.SetActive(true);
	}

	public void setCount (int pQuantity) {
		txtCount.text = pQuantity.ToString();
		txtCount.gameObject.SetActive (true);
        applyTween();
	}

	public void setPosition (float energyConsume) {
		// Energy is scaled against GPC.MAX_ENERGY (30) onto MAX_X_POS, so 15 energy gives 211.5.
		float posValue = (energyConsume/GPC.MAX_ENERGY) * MAX_X_POS;
		Vector3 nPos = transform.localPosition;
		nPos.x = posValue;
		transform.localPosition = nPos;
	}

	/// <summary>
	/// Greying always happens, but re-enabling is refused once the game is over, so after game over
	/// a button can only end up disabled.
	/// </summary>
	public void setUseState (bool canBeUsed) {
		if (!canBeUsed) {
			collider.enabled = false;
			baseButton.color = Color.grey;
			txtCount.color = Color.gray;
            return;
		}
		if (GPC.isGameOver)
			return;
		collider.enabled = true;
		baseButton.color = Color.white;
        txtCount.color = txtColor;
	}

    private void applyTween(){
        // The label grows to 1.5 over 0.5 s.
        LeanTween.scale(txtCount.gameObject, TWEEN_VALUE, TWEEN_TIME);
    }

    private void saveSprites()
    {
        if (!spritesSaved)
        {
            sprites = new List<tk2dSprite>();
            // Only direct children of spriteParent are collected, in hierarchy order, one entry
            // per child.
            foreach (Transform t in spriteParent.transform)
            {
                sprites.Add(t.GetComponent<tk2dSprite>());
            }
        }
    }
}
