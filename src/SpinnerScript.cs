/*
 * Drives one fighter's five-reel slot machine. Awake builds a CharacterBo from a symbol list and
 * gives that list to every reel and to the character. It then resets the HP bar and the attack
 * buttons. spin starts the reels one after another. Each stopping reel reports through the static
 * ReelScript.OnReelSpinEnd event, filtered by currentUser, into a 3×5 grid. After the last reel,
 * processResult checks three pattern lines and applies each match as attack, energy, health or
 * defense. An opponent spinner then lets its bot act.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class SpinnerScript : MonoBehaviour
{
	// --- Constants --- //
	private const int TOTAL_REELS = 5;
	/// <summary>
	/// Gap between starting consecutive reels, so with five reels the last one starts 0.8 s after
	/// the first.
	/// </summary>
	private const float SPIN_DELAY = 0.2F;
	/// <summary>
	/// Pause after each of the three pattern checks, which adds 0.6 s before botMove runs.
	/// </summary>
	private const float RESULT_CALCULATION_DELAY = 0.2f;
	// --- Public Members --- //
	public GPC.User currentUser;
	public CharacterHandler character;
	/// <summary>
	/// Damage from setOpponentDamage goes to this spinner's HP bar; if it is null, the damage is
	/// dropped.
	/// </summary>
	public SpinnerScript opponentSpinner;
	public EnergyBarHandler energyBarHandler;
	public HPBarScript playerHpBar;
	/// <summary>
	/// spinCoroutine indexes entries 0 to 4, so at least TOTAL_REELS reels are required.
	/// </summary>
	public ReelScript[] reels;
	public LineDrawHandler lineHandler;
	/// <summary>
	/// This list and resultScale are parallel: resultScale[i] is the scale resultSpriteList[i] had
	/// before its tween, and stopResultTweens restores it.
	/// </summary>
	private List<GameObject> resultSpriteList;
	private List<Vector3> resultScale; 
	/// <summary>
	/// Used to build "Character_0" + charId, so 1 gives Character_01 and 4 gives Character_04.
	/// </summary>
	[Range(1,4)]
	public int charId;
	private CharacterBo characterBo;

    // --------------------------------------------------
    public static event Action OnSpinningFinished;
    // -- Assets -- //
    public TextMesh txtResult;
    public GameObject machine;
    // --------------------------------------------------
    public string[,] Result = new string[3, TOTAL_REELS];
    public GameObject[,] ResultSprites = new GameObject[3,TOTAL_REELS];

    #region Unity Functions
    void Awake ()
	{
		resultSpriteList = new List<GameObject>();
		resultScale = new List<Vector3> ();

		// Outside debug mode, the opponent uses its gang's server slots when Opponent_Gang_ID is
		// above zero, and otherwise uses the dummy list. The player always uses the cached server
		// slots.
		if (!GPC.isDebugMode) { // Debug Check to find the Script in debug mode

			if(GPC.isOpponent(this)){

                if(Constants.Opponent_Gang_ID > 0){
                    characterBo = createCharacterBo(Constants.Opponent_Selected_Character,Constants.Opponent_Data.slotsList);
                }
                else{
                    var characterId = "Character_0" + charId;
                    characterBo = createCharacterBo(characterId,GPC.DUMMY_LIST);
                }
            }
            else{
                characterBo = createCharacterBo(Constants.SelectedCharacter,Constants.CachedServerData_Slots);
            }
        }
        else
        {
			var characterId = "Character_0" + charId;
			characterBo = createCharacterBo (characterId, GPC.DUMMY_LIST);
		}
		// The profile must be set before the bars are reset, because it also assigns the character
		// to this spinner.
		setCharacterProfile(characterBo);
		playerHpBar.setHealth ();
		energyBarHandler.setDefaultAttackButtonValues ();
	}

    /// <summary>
    /// After generated from server item list. 
    /// </summary>
    private CharacterBo createCharacterBo(string characterId, List<slotsBo> slots)
    {
        // Energy items are followed by an extra "a" variant, and two wildcards are appended at the
        // end; for example, attack_1 and energy_2 become attack_1, energy_2, energy_2a,
        // wildcard_1, wildcard_2.
        var itemsList = new List<string>();
        foreach (var item in slots)
        {
            itemsList.Add(item.Itemname);
            if(item.Itemname.Contains("energy")){
                itemsList.Add(item.Itemname+"a");
            }
        }
        itemsList.Add("wildcard_1");
        itemsList.Add("wildcard_2");
        return new CharacterBo(characterId, itemsList, GPC.getPunchValue(characterId), GPC.getKickValue(characterId));
    }

    private CharacterBo createCharacterBo(string characterId, List<string> pList)
    {
        // Applies the same expansion as the slotsBo overload, but to plain names such as
        // GPC.DUMMY_LIST.
        var itemsList = new List<string>();
        foreach (var item in pList)
        {
            itemsList.Add(item);
            if (item.Contains("energy"))
            {
                itemsList.Add(item + "a");
            }

        }
        itemsList.Add("wildcard_1");
        itemsList.Add("wildcard_2");
        return new CharacterBo(characterId, itemsList, GPC.getPunchValue(characterId), GPC.getKickValue(characterId));
    }

    public void setCharacterProfile (CharacterBo cBo)
    {
        character.setCharacter (this, cBo.CharacterId);
        for (int i = 0; i < reels.Length; i++)
            reels [i].setReelItems (this, cBo.ItemsList);
    }

    void OnEnable ()
	{
		// The event is static and shared by every reel of both spinners, which is why reelStopped
		// filters by user. Removing the handler in OnDisable keeps disabled spinners from
		// reacting.
		ReelScript.OnReelSpinEnd += reelStopped;
	}

	void OnDisable ()
	{
		ReelScript.OnReelSpinEnd -= reelStopped;
	}

	#endregion

	#region Spinning
	public void spin ()
	{
		energyBarHandler.setButtonsEnabled (false);
		// Clears drawn lines and restores tweened sprites to their saved scales before any reel
		// moves.
		resetSpinner ();
		StartCoroutine (spinCoroutine ());
	}

	public void resetSpinner () {
		lineHandler.disableLines ();
		stopResultTweens ();
	}

	private IEnumerator spinCoroutine ()
	{
		for (int i = 0; i < TOTAL_REELS; i++) {
			reels[i].spin();
			yield return new WaitForSeconds(SPIN_DELAY);
		}
	}
	#endregion
	private void reelStopped (int reelId, GameObject[]	reelSprites, bool isLast, GPC.User user)
	{
		// Every reel of both players raises this event, so results for the other user are ignored.
		if (currentUser != user)
			return;
        for(int i=0;i<3;i++){
			Result [i, reelId] = reelSprites[i].name;
			ResultSprites [i, reelId] = reelSprites[i];
		}
		
		// Only the first three sprites form the visible result; any extra sprites on the reel are
		// hidden.
		for (int i = 0; i< reelSprites.Length; i++) {
			if(i<3){
				reelSprites[i].SetActive (true);
			}else{
				reelSprites[i].SetActive(false);
			}
		}

		// OnSpinningFinished is static, so every subscriber hears about either spinner finishing.
		if (isLast) {
			if(OnSpinningFinished != null){
				OnSpinningFinished.Invoke();
			}
			StartCoroutine(processResult());
		}
	}

	private IEnumerator processResult () {
		/* To Check the whole Result */
		string res = string.Empty;
		for(int i=0;i<3;i++){
            for (int j=0;j<TOTAL_REELS;j++){
                res += Result[i, j] + "\t";
            }
            res += "\n";
        }

		int[] patResult = new int[3];
		MatchFoundDO mfd = null;
		List<ResultDO> resultsList = new List<ResultDO> ();
		// Pattern ids passed to checkRules are 1-based (1..3). NO_PATTERN_FOUND means no match on that
		// line, so nothing is drawn or applied.
		for (int i = 0; i < patResult.Length; i++) {
			// Pattern ids are passed 1-based. mfd receives the matched item id and count, which
			// become the ResultDO play line.
			patResult[i] = Patterns.checkRules(i+1, Result,out mfd);
			if(patResult[i] != GPC.NO_PATTERN_FOUND){
				lineHandler.drawLine(i+1, patResult[i]);
				ResultDO rdo = new ResultDO(ItemManager.Instance.getItem(mfd.ItemId),mfd.Count);
				performOperationOnResult(rdo);
                machine.scaleUpDown(1.1F,0.1f);
			}
			// The wait and the line clearing happen for every line, whether or not it matched.
			yield return new WaitForSeconds(RESULT_CALCULATION_DELAY);
			lineHandler.disableLines();
		}
		// The bot moves only after all three lines have been applied.
		if (GPC.isOpponent (this))
			energyBarHandler.botMove ();
	}
	/// <summary>
	/// Pat5[patId] lists [row, reel] pairs. Each sprite's current scale is saved before it starts
	/// ping-ponging toward scale one, so stopResultTweens can undo it.
	/// </summary>
	private void animateResult(int patId){
		int len = Patterns.Pat5[patId].Length;
		int[][] posR = Patterns.Pat5[patId];
		for (int i = 0; i < len; i++) {
			GameObject sprite = ResultSprites[posR[i][0],posR[i][1]];
			resultSpriteList.Add(sprite);
			// Cancelling first leaves only one scale tween driving the sprite.
			LeanTween.cancel(sprite);
			resultScale.Add(sprite.transform.localScale);
			LeanTween.scale(sprite,Vector3.one,0.25f).setLoopPingPong();
		}
	}

	private void stopResultTweens()
	{
		// Undoes every tween that animateResult started, then empties both lists so they stay
		// aligned.
		for(int i = 0; i < resultSpriteList.Count; i++) {
			LeanTween.cancel(resultSpriteList[i]);
			resultSpriteList[i].transform.localScale = resultScale[i];
		}
		resultSpriteList.Clear();
		resultScale.Clear();
	}

	/// <summary>
	/// The item comes from the pattern's first position, and the play line equals the number of
	/// positions in the pattern.
	/// </summary>
	private ResultDO saveResult(int patId){
		int len = Patterns.Pat5[patId].Length;
		int[][] posR = Patterns.Pat5[patId];
		string itemName = Result[posR[0][0],posR[0][1]];
		ResultDO rdo = new ResultDO(ItemManager.Instance.getItem(itemName),len);
		rdo.printResult();
		return rdo;
	}
    public void customResult(){
        switch(GPC.TUTORIAL_STEP_NUMBER){
            case 1:
            if (GPC.isOpponent(this)){
            }
            break;
        }
    }
    #region Public Members
	public CharacterBo Character {
		get {
			return characterBo;
		}
	}
	#endregion

	// Text Animation
	public void resultTextAnimator (string pResultDetail)
	{
		if (txtResult == null)
			return;
		txtResult.text = pResultDetail;
		// The text grows to scale one in 0.2 s, then OnResultTextAnimComplete snaps it to zero so
		// it stays hidden until the next result.
		LeanTween.scale (txtResult.gameObject, Vector3.one, 0.2f).setEase (LeanTweenType.easeOutBack).setOnComplete (OnResultTextAnimComplete);
	}

	private void OnResultTextAnimComplete() {
		txtResult.transform.localScale = Vector3.zero;
	}

	private void performOperationOnResult (ResultDO res) {
		// Once the game is over, matched lines have no effect.
		if (GPC.isGameOver) {
			return;
		}
		// Attack and energy go to the energy bar. Health and defense use getUsageValue for the
		// play line and show it truncated, so a value of 12.7 displays as "12 Health".
		switch (res.getItem ().type) {
		case GPC.ItemType.attack:
			energyBarHandler.processAttackData (res.getItem(),res.getPlayLine());
			break;
		case GPC.ItemType.energy:
			energyBarHandler.processEnergy (res.getItem(),res.getPlayLine());
			break;
		case GPC.ItemType.health:
			float h = res.getItem ().getUsageValue (res.getPlayLine ());
			Debug.Log ("Health added : "+h);
            string textH = ((int)h).ToString()+" Health";
            resultTextAnimator(textH);
            playerHpBar.fillHp(h);
			break;
		case GPC.ItemType.defense:
			float d = res.getItem ().getUsageValue (res.getPlayLine ());
            string textD = ((int)d).ToString() + " Defense";
            resultTextAnimator(textD);
            Debug.Log ("Defense added : "+d);
			playerHpBar.addDefenseValue(d);
			break;
		case GPC.ItemType.coin:
			float c = res.getItem().getUsageValue(res.getPlayLine());
			break;
		}
	}

	public void setOpponentDamage(float pDamage)
	{
		if (opponentSpinner != null) {
			// The damage is taken from the opponent's HP bar, not this spinner's.
			opponentSpinner.playerHpBar.deductHp (pDamage);
		}
	}

	public void deathAnimation ()
	{
		// Both end animations are skipped if the game is already over when they are requested.
		if (!GPC.isGameOver)
			StartCoroutine(deathAnimRoutine());
	}

	IEnumerator deathAnimRoutine ()
	{
		yield return new WaitForSeconds(0.25f);
		// Any tween on the character is stopped and its scale reset to one before the Die
		// animation plays.
		LeanTween.cancel (character.CurrentCharacter);
		character.CurrentCharacter.transform.localScale = Vector3.one;
		character.animatorHandler.playAnimation (GPC.CAnim.Die);
	}

	public void winAnimation ()
	{
		if (!GPC.isGameOver)
			StartCoroutine(winAnimRoutine());
	}

	IEnumerator winAnimRoutine()
	{
		// The Win animation starts one second after it is requested.
		yield return new WaitForSeconds(1);
		character.animatorHandler.playAnimation (GPC.CAnim.Win);
	}
}
