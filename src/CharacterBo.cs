using System.Collections.Generic;

/// <summary>
/// One fighter as a spinner builds it: the character id, the item ids its reels hold, and its punch
/// and kick damage.
/// </summary>
public class CharacterBo
{
	private string characterId;
	private List<string> itemsList;
	private float punchDamage;
	private float kickDamage;

	public CharacterBo(string pCharacterId, List<string> pItemsList, float pPunchDamage, float pKickDamage)
	{
		characterId = pCharacterId;
		itemsList = pItemsList;
		punchDamage = pPunchDamage;
		kickDamage = pKickDamage;
	}

	public string CharacterId
	{
		get { return characterId; }
	}

	public List<string> ItemsList
	{
		get { return itemsList; }
	}

	public float PunchDamage
	{
		get { return punchDamage; }
	}

	public float KickDamage
	{
		get { return kickDamage; }
	}
}
