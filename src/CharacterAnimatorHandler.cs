using UnityEngine;
using System.Collections;

/// <summary>
/// Plays a fighter's sprite animations. Clips are named characterId + "_" + state, e.g.
/// "Character_01_Punch", and set on the character's sprite, so the current animation shows. Attacks return to "_Idle" after ATTACK_TIME; Win and Die stay.
/// </summary>
public class CharacterAnimatorHandler : MonoBehaviour
{
	private const float ATTACK_TIME = 0.5f;
	public const string IDLE = "Idle";

	public GameObject characterParent;

	private string characterId;
	private tk2dSprite sprite;
	private string currentAnimation;

	/// <summary>
	/// characterParent needs a child named characterId; its sprite is added when missing.
	/// </summary>
	public void setCharacterAnimator(string pCharacterId)
	{
		characterId = pCharacterId;
		GameObject character = characterParent.transform.FindChild(characterId).gameObject;
		sprite = character.GetComponent<tk2dSprite>();
		if (sprite == null)
			sprite = character.AddComponent<tk2dSprite>();
		play(IDLE);
	}

	public void playAnimation(GPC.CAnim anim)
	{
		StopAllCoroutines();
		play(anim.ToString());
		if (anim != GPC.CAnim.Win && anim != GPC.CAnim.Die)
			StartCoroutine(idleRoutine());
	}

	public string CurrentAnimation
	{
		get { return currentAnimation; }
	}

	IEnumerator idleRoutine()
	{
		yield return new WaitForSeconds(ATTACK_TIME);
		play(IDLE);
	}

	private void play(string state)
	{
		currentAnimation = state;
		string clip = characterId + "_" + state;
		sprite.SetSprite(clip);
	}
}
