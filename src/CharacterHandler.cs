/*
 * Attack requests arrive through playAnimation, which maps each GPC.CAnim value to its own
 * coroutine. Melee routines tween the fighter along local X to the opponent, start the animator
 * clip when the run ends, land the hit after a fixed delay and then tween back. Ranged and thrown
 * routines stay in place and wait a short offset before the pow effect, sound and damage. Each
 * routine ends its hit with spinner.setOpponentDamage, so the delays here decide when damage
 * lands.
 */
using UnityEngine;
using System.Collections; 

/// <summary>
/// Plays one attack for a fighter: an optional run to the opponent, the animation, the hit effect
/// and sound, then damage to the opponent through the spinner. setCharacter must run first, because
/// every routine reads currentCharacter, spinner, startX and opponentX.
/// </summary>
public class CharacterHandler: MonoBehaviour 
{	
	/// <summary>
	/// Target uniform scale for the idle pulse started in setCharacter. The tween runs from the
	/// current scale to 1.1 on every axis and back, so a fighter whose resting scale is not 1 is
	/// pulsed toward an absolute 1.1.
	/// </summary>
	const float SCALE_VAL		=	1.1f;
	/// <summary>
	/// Length in seconds of each leg of that pulse: 0.25 s up, then 0.25 s down, repeating.
	/// </summary>
	const float ANIM_TIME		=	0.25f;
	/// <summary>
	/// Seconds for each leg of a melee run, out to opponentX and back to startX.
	/// </summary>
	const float MOVE_TIME		=	0.5f;
	
	/// <summary>
	/// Wait after arriving before the hit lands, and again after the hit before running back. Punch
	/// trace: the run ends at 0.5 s and the clip starts, damage lands at 0.7 s, the return starts
	/// at 0.9 s and ends at 1.4 s.
	/// </summary>
	const float MOVE_ANIM_OFFSET		=	0.2f;
	
	const float M4_REVOLVER_ANIM_OFFSET		=	0.1f;
	/// <summary>
	/// Delay from the start of the grenade, molotov or dynamite clip to the pow effect and damage.
	/// </summary>
	const float THROW_ANIM_OFFSET		=	0.25f;
	/// <summary>
	/// The same 0.25 s delay used by the in-place weapon routines: knife, brick, axe, helmet,
	/// shuriken and crossbow.
	/// </summary>
	const float KNIFE_ANIM_OFFSET		=	0.25f;
	
	/// <summary>
	/// Chainsaw stays at the opponent this long after its hit. The hit lands at 0.5 s, when the run
	/// ends, so the return starts at 1.5 s and ends at 2.0 s.
	/// </summary>
	const float CHAINSAW_ANIM_OFFSET	=	1f;
	
	
	/// <summary>
	/// Parent whose children are the fighter models, each named by the character id that
	/// setCharacter looks up.
	/// </summary>
	public GameObject characterParent;
	public CharacterAnimatorHandler animatorHandler;
	
	/// <summary>
	/// The child of characterParent activated by setCharacter. Every tween in this class moves or
	/// scales it.
	/// </summary>
	GameObject currentCharacter;
	Vector3 ANIM_SCALE	=	new Vector3(SCALE_VAL,SCALE_VAL,SCALE_VAL);
	/// <summary>
	/// Only the local X of this object is copied, and it is compared with the fighter's own local
	/// X.
	/// </summary>
	public Transform opponentPos;
	
	float startX;
	float opponentX;
	
	/// <summary>
	/// Set in setCharacter. It supplies PunchDamage and KickDamage, and it is the target of every
	/// setOpponentDamage call.
	/// </summary>
	SpinnerScript spinner;
	/// <summary>
	/// Optional second hierarchy; its child with the same character id is also activated.
	/// </summary>
	public GameObject avatarParent;
	
	void Awake ()
	{
	
	}

	public GameObject CurrentCharacter
	{
		get{	return currentCharacter;		}
	}

	public void setCharacter(SpinnerScript pSpinner,string characterId)
	{
		spinner	=	pSpinner;
		
		// FindChild matches a direct child by name. An id with no such child gives null, and the
		// .gameObject access then throws.
		currentCharacter 	=	characterParent.transform.FindChild(characterId).gameObject;
		
		currentCharacter.SetActive(true);
		
		if(avatarParent!=null)
		{
			// This lookup has no null guard of its own, so when avatarParent is set it must also
			// hold a child named characterId.
			avatarParent.transform.FindChild(characterId).gameObject.SetActive(true);
		}
		
		
		// Home and target X are read once, in local space. Melee routines run to opponentX and back to
		// startX, so moving either object later is not picked up.
		startX				=	currentCharacter.transform.localPosition.x;
		opponentX			=	opponentPos.localPosition.x;
		
		// The pulse loops without end, and nothing in this class stops it. Melee runs move only X,
		// so they play alongside it.
		LeanTween.scale(currentCharacter,ANIM_SCALE,ANIM_TIME).setLoopPingPong();
		
		// The animator is switched with the same id, which keeps the model and its clips paired.
		animatorHandler.setCharacterAnimator(characterId);
	}
	
	/// <summary>
	/// Each case starts one coroutine and returns at once; a value with no case starts nothing.
	/// pDamage goes to every routine except punch and kick, which read damage from
	/// spinner.Character instead.
	/// </summary>
	public void playAnimation(GPC.CAnim animState,float pDamage)
	{
		switch(animState)
		{
			case GPC.CAnim.Punch:
				StartCoroutine(punchRoutine(animState));
				break;
				
			case GPC.CAnim.Kick:
				StartCoroutine(kickRoutine(animState));
				break;
				
			case GPC.CAnim.Revolver:
				StartCoroutine(revolverRoutine(animState,pDamage));
				break;
				
			case GPC.CAnim.M4:
				StartCoroutine(m4Routine(animState,pDamage));
				break;
				
			case GPC.CAnim.Baseball:
				StartCoroutine(baseballRoutine(animState,pDamage));
				break;
				
			case GPC.CAnim.Knuckle:
				// Knuckle runs the melee path with the Punch value. It therefore plays the Punch
				// clip and Punch attack sound while dealing pDamage.
				StartCoroutine(knuckleRoutine(GPC.CAnim.Punch,pDamage));
				break;
				
			case GPC.CAnim.Grenade:
				StartCoroutine(grenadeRoutine(animState,pDamage));
				break;
				
			case GPC.CAnim.Knife:
				StartCoroutine(knifeRoutine(animState,pDamage));
	     		break;
				
			case GPC.CAnim.Brick:
				StartCoroutine(brickRoutine(animState,pDamage));
				break;
				
			case GPC.CAnim.Axe:
				StartCoroutine(axeRoutine(animState,pDamage));
				break;
				
			case GPC.CAnim.Helmet:
				StartCoroutine(helmetRoutine(animState,pDamage));
				break;
				
			case GPC.CAnim.Shuriken:
				// Shuriken plays the Knife clip and sound, while its routine throws the Shuriken
				// item by name.
				StartCoroutine(shurikenRoutine(GPC.CAnim.Knife,pDamage));
				break;
				
			case GPC.CAnim.Dynamite:
				StartCoroutine(dynamiteRoutine(animState,pDamage));
				break;
				
			case GPC.CAnim.Molotov:
				StartCoroutine(molotovRoutine(animState,pDamage));
				break;
				
			case GPC.CAnim.Chainsaw:
				StartCoroutine(chainsawRoutine(animState,pDamage));
				break;
				
			case GPC.CAnim.Hockey:
				StartCoroutine(hockeyRoutine(animState,pDamage));
				break;
				
			case GPC.CAnim.Hammer:
				StartCoroutine(hammerRoutine(animState,pDamage));
				break;
				
			case GPC.CAnim.Crossbow:
				StartCoroutine(crossbowRoutine(animState,pDamage));
				break;
		}
	}
	
	/// <summary>
	/// Melee pattern: running sound, tween out, clip on arrival through setOnComplete, then the
	/// impact 0.2 s after arrival.
	/// </summary>
	IEnumerator punchRoutine(GPC.CAnim animState)
	{
		SoundManager.Instance.playNormalSound("running"); 
		
		LeanTween.moveLocalX(currentCharacter,opponentX,MOVE_TIME).setOnComplete(
			()=> 
			{
				animatorHandler.playAnimation(animState);
		
			});
		
		// Waiting the full run time plus the offset gives the clip 0.2 s to play before the pow,
		// sound and damage, which land together.
		yield return new WaitForSeconds(MOVE_TIME+MOVE_ANIM_OFFSET);
		
		SoundManager.Instance.playattackSound(animState.ToString());
		EyeCandyManager.Instance.playPowAnimation(1,Color.red,spinner);
		// Damage here comes from the character, not from the value given to playAnimation.
		spinner.setOpponentDamage(spinner.Character.PunchDamage);
		
		yield return new WaitForSeconds(MOVE_ANIM_OFFSET); 
		
		// The return is fire-and-forget: the coroutine ends as the tween starts, and the fighter
		// reaches startX 0.5 s later.
		LeanTween.moveLocalX(currentCharacter,startX,MOVE_TIME);
	}
	
	IEnumerator kickRoutine(GPC.CAnim animState)
	{
		SoundManager.Instance.playNormalSound("running"); 
		
		LeanTween.moveLocalX(currentCharacter,opponentX,MOVE_TIME).setOnComplete(
			()=> 
			{
				animatorHandler.playAnimation(animState);
		
			});
		
		yield return new WaitForSeconds(MOVE_TIME+MOVE_ANIM_OFFSET);
		
		SoundManager.Instance.playattackSound(animState.ToString());
		EyeCandyManager.Instance.playPowAnimation(1,Color.red,spinner);
		spinner.setOpponentDamage(spinner.Character.KickDamage);
		
		yield return new WaitForSeconds(MOVE_ANIM_OFFSET); 
		
		LeanTween.moveLocalX(currentCharacter,startX,MOVE_TIME);
	}
	
	/// <summary>
	/// Revolver plays its clip and sound at once, then shows the gray pow and deals damage together
	/// 0.6 s later.
	/// </summary>
	IEnumerator revolverRoutine(GPC.CAnim animState,float pDamage)
	{
		animatorHandler.playAnimation(animState);
		SoundManager.Instance.playattackSound(animState.ToString());
		
		yield return new WaitForSeconds(.6f);
		EyeCandyManager.Instance.playPowAnimation(1,Color.gray,spinner);
		
		spinner.setOpponentDamage(pDamage);
	}
	
	IEnumerator m4Routine(GPC.CAnim animState,float pDamage)
	{
		animatorHandler.playAnimation(animState);
		// M4 shows its double pow at the start together with the sound; only the damage waits 0.6
		// s.
		EyeCandyManager.Instance.playPowAnimation(2,Color.red,spinner);
		SoundManager.Instance.playattackSound(animState.ToString());
		
		yield return new WaitForSeconds(.6f);
		spinner.setOpponentDamage(pDamage);
	}
	
	/// <summary>
	/// Same timing as punchRoutine, but damage comes from pDamage and the pow is yellow.
	/// </summary>
	IEnumerator baseballRoutine(GPC.CAnim animState,float pDamage)
	{
		SoundManager.Instance.playNormalSound("running"); 
		
		LeanTween.moveLocalX(currentCharacter,opponentX,MOVE_TIME).setOnComplete(
			()=> 
			{
				animatorHandler.playAnimation(animState);
		
			});
		
		yield return new WaitForSeconds(MOVE_TIME+MOVE_ANIM_OFFSET);
		
		SoundManager.Instance.playattackSound(animState.ToString());
		EyeCandyManager.Instance.playPowAnimation(1,Color.yellow,spinner);
		spinner.setOpponentDamage(pDamage);
		
		yield return new WaitForSeconds(MOVE_ANIM_OFFSET); 
		
		LeanTween.moveLocalX(currentCharacter,startX,MOVE_TIME);
	}
	
	IEnumerator knuckleRoutine(GPC.CAnim animState,float pDamage)
	{
		SoundManager.Instance.playNormalSound("running"); 
		
		LeanTween.moveLocalX(currentCharacter,opponentX,MOVE_TIME).setOnComplete(
			()=> 
			{
				animatorHandler.playAnimation(animState);
		
			});
		
		yield return new WaitForSeconds(MOVE_TIME+MOVE_ANIM_OFFSET);
		
		SoundManager.Instance.playattackSound(animState.ToString());
		EyeCandyManager.Instance.playPowAnimation(1,Color.yellow,spinner);
		spinner.setOpponentDamage(pDamage);
		
		yield return new WaitForSeconds(MOVE_ANIM_OFFSET); 
		
		LeanTween.moveLocalX(currentCharacter,startX,MOVE_TIME);
		
	}
	
	/// <summary>
	/// The thrown item is named by the enum value's text, here "Grenade". After THROW_ANIM_OFFSET,
	/// a triple pow, the sound and the damage follow.
	/// </summary>
	IEnumerator grenadeRoutine(GPC.CAnim animState,float pDamage)
	{
		animatorHandler.playAnimation(animState);
		
		
		EyeCandyManager.Instance.throwItem(animState.ToString(),spinner);
		
		yield return new WaitForSeconds(THROW_ANIM_OFFSET);
		
		EyeCandyManager.Instance.playPowAnimation(3,Color.yellow,spinner);
		
		
		SoundManager.Instance.playattackSound(animState.ToString());
		
		spinner.setOpponentDamage(pDamage);
		
	}
	
	/// <summary>
	/// In-place pattern: clip, 0.25 s wait, single pow, sound, damage. Brick, helmet and crossbow
	/// repeat it with other colours.
	/// </summary>
	IEnumerator knifeRoutine(GPC.CAnim animState,float pDamage)
	{
		animatorHandler.playAnimation(animState);
		
		yield return new WaitForSeconds(KNIFE_ANIM_OFFSET);
		EyeCandyManager.Instance.playPowAnimation(1,Color.red,spinner);
		
		SoundManager.Instance.playattackSound(animState.ToString());
		
		spinner.setOpponentDamage(pDamage);
		
	}
	
	IEnumerator brickRoutine(GPC.CAnim animState,float pDamage)
	{
		animatorHandler.playAnimation(animState);
		
		yield return new WaitForSeconds(KNIFE_ANIM_OFFSET);
		
		EyeCandyManager.Instance.playPowAnimation(1,Color.red,spinner);
		
		SoundManager.Instance.playattackSound(animState.ToString());
		
		spinner.setOpponentDamage(pDamage);
		
	}
	
	IEnumerator axeRoutine(GPC.CAnim animState,float pDamage)
	{
		animatorHandler.playAnimation(animState);
		
		// Axe also throws its item at the start, before the wait.
		EyeCandyManager.Instance.throwItem(GPC.CAnim.Axe.ToString(),spinner);
		
		yield return new WaitForSeconds(KNIFE_ANIM_OFFSET);
		EyeCandyManager.Instance.playPowAnimation(1,Color.red,spinner);
	
		SoundManager.Instance.playattackSound(animState.ToString());
		
		spinner.setOpponentDamage(pDamage);
	}
	
	IEnumerator helmetRoutine(GPC.CAnim animState,float pDamage)
	{
		animatorHandler.playAnimation(animState);
		
		yield return new WaitForSeconds(KNIFE_ANIM_OFFSET);
		
		EyeCandyManager.Instance.playPowAnimation(1,Color.blue,spinner);
		
		SoundManager.Instance.playattackSound(animState.ToString());
		
		spinner.setOpponentDamage(pDamage);
	}
	
	IEnumerator shurikenRoutine(GPC.CAnim animState,float pDamage)
	{
		animatorHandler.playAnimation(animState);
		
		// The item name comes from GPC.CAnim.Shuriken rather than from animState, which is Knife
		// here.
		EyeCandyManager.Instance.throwItem(GPC.CAnim.Shuriken.ToString(),spinner);
		
		yield return new WaitForSeconds(KNIFE_ANIM_OFFSET);
		
		EyeCandyManager.Instance.playPowAnimation(1,Color.gray,spinner);
		SoundManager.Instance.playattackSound(animState.ToString());
		
		spinner.setOpponentDamage(pDamage);
		
	}
	
	/// <summary>
	/// Molotov and dynamite throw no item and show four pow effects.
	/// </summary>
	IEnumerator molotovRoutine(GPC.CAnim animState,float pDamage)
	{
		animatorHandler.playAnimation(animState);
		
		yield return new WaitForSeconds(THROW_ANIM_OFFSET);
		
		EyeCandyManager.Instance.playPowAnimation(4,Color.yellow,spinner);
		SoundManager.Instance.playattackSound(animState.ToString());
		spinner.setOpponentDamage(pDamage);
	}
	
	IEnumerator dynamiteRoutine(GPC.CAnim animState,float pDamage)
	{
		animatorHandler.playAnimation(animState);
		
		yield return new WaitForSeconds(THROW_ANIM_OFFSET);
		
		EyeCandyManager.Instance.playPowAnimation(4,Color.red,spinner);
		SoundManager.Instance.playattackSound(animState.ToString());
		spinner.setOpponentDamage(pDamage);
	}
	
	
	/// <summary>
	/// Chainsaw hits the moment the run ends, with no MOVE_ANIM_OFFSET, then stays
	/// CHAINSAW_ANIM_OFFSET before returning.
	/// </summary>
	IEnumerator chainsawRoutine(GPC.CAnim animState,float pDamage)
	{
		SoundManager.Instance.playNormalSound("running"); 
		
		LeanTween.moveLocalX(currentCharacter,opponentX,MOVE_TIME).setOnComplete(
			()=> 
			{
				animatorHandler.playAnimation(animState);
		
			});
		
		yield return new WaitForSeconds(MOVE_TIME);
		EyeCandyManager.Instance.playPowAnimation(1,Color.red,spinner);
		
		SoundManager.Instance.playattackSound(animState.ToString());
		spinner.setOpponentDamage(pDamage);
		
		yield return new WaitForSeconds(CHAINSAW_ANIM_OFFSET); 
		
		LeanTween.moveLocalX(currentCharacter,startX,MOVE_TIME);
	}
	
	/// <summary>
	/// Hockey and hammer follow the punch timing but use pDamage; the two differ only in pow
	/// colour.
	/// </summary>
	IEnumerator hockeyRoutine(GPC.CAnim animState,float pDamage)
	{
		SoundManager.Instance.playNormalSound("running"); 
		
		LeanTween.moveLocalX(currentCharacter,opponentX,MOVE_TIME).setOnComplete(
			()=> 
			{
				animatorHandler.playAnimation(animState);
		
			});
		
		yield return new WaitForSeconds(MOVE_TIME+MOVE_ANIM_OFFSET);
		EyeCandyManager.Instance.playPowAnimation(1,Color.black,spinner);
		
		SoundManager.Instance.playattackSound(animState.ToString());
		spinner.setOpponentDamage(pDamage);
		
		yield return new WaitForSeconds(MOVE_ANIM_OFFSET); 
		
		LeanTween.moveLocalX(currentCharacter,startX,MOVE_TIME);
	}
	
	IEnumerator hammerRoutine(GPC.CAnim animState,float pDamage)
	{
		SoundManager.Instance.playNormalSound("running"); 
		
		LeanTween.moveLocalX(currentCharacter,opponentX,MOVE_TIME).setOnComplete(
			()=> 
			{
				animatorHandler.playAnimation(animState);
		
			});
		
		yield return new WaitForSeconds(MOVE_TIME+MOVE_ANIM_OFFSET);
		EyeCandyManager.Instance.playPowAnimation(1,Color.yellow,spinner);
		
		SoundManager.Instance.playattackSound(animState.ToString());
		spinner.setOpponentDamage(pDamage);
		
		yield return new WaitForSeconds(MOVE_ANIM_OFFSET); 
		
		LeanTween.moveLocalX(currentCharacter,startX,MOVE_TIME);
	}
	
	IEnumerator crossbowRoutine(GPC.CAnim animState,float pDamage)
	{
		animatorHandler.playAnimation(animState);
		
		yield return new WaitForSeconds(KNIFE_ANIM_OFFSET);
		EyeCandyManager.Instance.playPowAnimation(1,Color.red,spinner);
		
		SoundManager.Instance.playattackSound(animState.ToString());
		spinner.setOpponentDamage(pDamage);
		
	}
}
