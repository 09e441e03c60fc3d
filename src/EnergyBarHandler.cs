/*
 * Links one fighter's energy bar to its attack buttons and, for the opponent, to a bot. Slot
 * results enter through processEnergy, which fills the bar, and through processAttackData, which
 * either fires an automatic attack at once or passes the item to an AttackItemInventory that is
 * handed this handler. A player press, or the bot calling the same handlers directly, reaches
 * useAttack. useAttack deducts energy, plays the attack through spinner.character and, for the
 * player, disables the buttons. After a bot turn, an Invoke runs setOpponentButtonVisibility,
 * which refreshes the other side's buttons against their energy and resumes the gameplay turn.
 */
using UnityEngine; 
using System.Collections.Generic;

public class EnergyBarHandler : MonoBehaviour 
{
	/// <summary>
	/// Delay after a bot attack before the turn resumes, so its animation can show; a turn with no
	/// move waits 0.25 s instead.
	/// </summary>
	const float OPPONENT_VISIBILITY_TIME	=	1.5f;
	public SlotsGameplayScript gameplay;
	public SpinnerScript spinner; 
	public EnergyBarScript energyBarUI; 

	AttackItemInventory inventory; 

	public eButtonScript btnPunch; 
	public eButtonScript btnKick;
	public eButtonScript[] btnAttackItems;

	/// <summary>
	/// Weights for the random, greedy and intelligent bot strategies. botMove reads them and
	/// changes them after each pick.
	/// </summary>
	float[] botProb = {GPC.AI_SEED_RANDOM,GPC.AI_SEED_GREEDY,GPC.AI_SEED_INTELLIGENT};
	/// <summary>
	/// botMove overwrites these before each use, so the starting values of 1 do not affect a pick.
	/// </summary>
	float[] botProbCum = {1f,1f,1f};    // cumulative probabilities for difficulty levels 

	static Dictionary<string,int> rw; 

	void Awake()
	{
		// The inventory is created per handler, so each fighter keeps its own items.
		inventory = new AttackItemInventory(); 
		// Each fighter's bar holds up to MAX_ENERGY and starts empty.
		energyBarUI.setEnergyBar(GPC.MAX_ENERGY);
		
		//disable punch kick button for opponent
		if(GPC.isOpponent(spinner))
		{
			// Opponent buttons lose their colliders so presses cannot reach them; the bot calls
			// the handlers directly instead. Only the first three item buttons are covered.
			btnPunch.collider.enabled = false;
			btnKick.collider.enabled = false;
			
			for(int i=0;i<3;i++)
			{
				btnAttackItems[i].collider.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Sets each button's default cost from GPC and places the button by that cost.
	/// </summary>
	public void setDefaultAttackButtonValues()
	{
		btnPunch.defaultEnergyConsumption = GPC.PunchEnergyConsuption; 
		btnKick.defaultEnergyConsumption = GPC.KickEnergyConsuption;
		Debug.Log("Set Default Button Pos");
		
		btnPunch.setPosition(GPC.PunchEnergyConsuption);
		btnKick.setPosition(GPC.KickEnergyConsuption); 
	}
	
	/// <summary>
	/// Disables input through each button's UiItem collider, inactive item slots included. It does
	/// not change the use state that setButtonsVisibility sets.
	/// </summary>
	public void disableAllButtons()
	{
		for(int i=0;i<btnAttackItems.Length;i++)
		{
			btnAttackItems[i].UiItem.collider.enabled = false; 
			
		}
		
		btnPunch.UiItem.collider.enabled = false;
		btnKick.UiItem.collider.enabled = false; 
	}
	

	/// <summary>
	/// Only the player's side subscribes. OnDisable removes the same five handlers, so enabling
	/// again does not add duplicates.
	/// </summary>
	void OnEnable()
	{
		if (GPC.isOpponent(spinner)) return;
		btnPunch.UiItem.OnClick += OnPunchPressed; 
		btnKick.UiItem.OnClick += OnKickPressed; 
		btnAttackItems[0].UiItem.OnClick += OnAttackItemOne;
		btnAttackItems[1].UiItem.OnClick += OnAttackItemTwo; 
		btnAttackItems[2].UiItem.OnClick += OnAttackItemThree; 
	}

	void OnDisable()
	{
		if (GPC.isOpponent(spinner)) return;
		btnPunch.UiItem.OnClick -= OnPunchPressed;
		btnKick.UiItem.OnClick -= OnKickPressed; 
		btnAttackItems[0].UiItem.OnClick -= OnAttackItemOne;
		btnAttackItems[1].UiItem.OnClick -= OnAttackItemTwo;
		btnAttackItems[2].UiItem.OnClick -= OnAttackItemThree;  
	}
	
	void OnPunchPressed()
	{
		useAttack(GPC.ID_PUNCH,null); 
	}

	void OnKickPressed()
	{
		useAttack(GPC.ID_KICK,null); 
	}

	/// <summary>
	/// Each item button forwards its own SlotItem, so the slot order in btnAttackItems fixes which
	/// item each handler uses.
	/// </summary>
	void OnAttackItemOne()
	{
		Debug.Log(btnAttackItems[0].SlotItem.optionalName + " pressed"); 
		
		useAttack(GPC.ID_DYNAMIC,btnAttackItems[0].SlotItem); 
	}

	void OnAttackItemTwo()
	{
		Debug.Log(btnAttackItems[1].SlotItem.optionalName + " pressed");
		useAttack(GPC.ID_DYNAMIC,btnAttackItems[1].SlotItem); 
	}

	void OnAttackItemThree()
	{
		Debug.Log(btnAttackItems[2].SlotItem.optionalName + " pressed"); 	
		useAttack(GPC.ID_DYNAMIC,btnAttackItems[2].SlotItem); 
	}

	/// <summary>
	/// Skipped once the game is over. An active item button is usable only when current energy is
	/// at least its energyConsumed; inactive slots are left as they are.
	/// </summary>
	public void setButtonsVisibility()
	{
		if(GPC.isGameOver) return;
        
        setPunchKickState();
		for(int i=0;i<btnAttackItems.Length;i++)
        {
			if(btnAttackItems[i].gameObject.activeSelf)
            {
                btnAttackItems[i].setUseState(( energyBarUI.Energy >= btnAttackItems[i].SlotItem.energyConsumed ));  
            }
        }
		
	}
    
    /// <summary>
    /// While PreferenceManager.getGameTutorialShowin() returns false, the player's buttons follow
    /// TUTORIAL_STEP_NUMBER. Step 1 allows only punch and step 2 only kick, each still gated by
    /// energy, and step 3 allows neither. The opponent, other steps and the true case all use plain
    /// energy checks.
    /// </summary>
    void setPunchKickState()
    {
        if (!PreferenceManager.getGameTutorialShowin())
        {
            if( (GPC.TUTORIAL_STEP_NUMBER == 3) && !GPC.isOpponent(spinner))
            {
                btnPunch.setUseState(false); 
                btnKick.setUseState(false); 
                return;
            }
            
            else if( (GPC.TUTORIAL_STEP_NUMBER == 2) && !GPC.isOpponent(spinner) )
            {
                btnPunch.setUseState(false);
                if(energyBarUI.Energy >= GPC.KickEnergyConsuption)
                    btnKick.setUseState(true);
                else btnKick.setUseState(false); 
                
                return; 
            }
            
            else if( (GPC.TUTORIAL_STEP_NUMBER == 1) && !GPC.isOpponent(spinner))
            {
                btnKick.setUseState(false);
                if(energyBarUI.Energy >= GPC.PunchEnergyConsuption)
                    btnPunch.setUseState(true);
                else btnPunch.setUseState(false); 
                
                return;
            }
            
            else
            {
                if(energyBarUI.Energy >= GPC.PunchEnergyConsuption)
                    btnPunch.setUseState(true);
                else btnPunch.setUseState(false); 
                
                if(energyBarUI.Energy >= GPC.KickEnergyConsuption)
                    btnKick.setUseState(true);
                else btnKick.setUseState(false); 
                
                return;
            }
        }
        
        // tutorial is showing; 
        
        if(energyBarUI.Energy >= GPC.PunchEnergyConsuption)
        {
            Debug.Log("active punch");
            btnPunch.setUseState(true);
        }
        else btnPunch.setUseState(false); 
        
        if(energyBarUI.Energy >= GPC.KickEnergyConsuption)
            btnKick.setUseState(true);
        else btnKick.setUseState(false); 
    }
    
    /// <summary>
    /// Forces punch, kick and the active item buttons to one state regardless of energy. useAttack
    /// uses it to lock the player out during an attack.
    /// </summary>
    public void setButtonsEnabled(bool flag)
    {
        btnPunch.setUseState(flag);
        btnKick.setUseState(flag);
        
        for(int i=0;i<btnAttackItems.Length;i++)
        {
            if(btnAttackItems[i].gameObject.activeSelf)
            {
                btnAttackItems[i].setUseState(flag);
            }
        }
    }

	/// <summary>
	/// Places the item in the first inactive slot. When all slots are active, the item gets no
	/// button.
	/// </summary>
	public void addButtonUi(SlotItemDO item,int count)
	{
		for(int i=0;i<btnAttackItems.Length;i++)
		{
			if(!btnAttackItems[i].gameObject.activeSelf)
			{
				btnAttackItems[i].gameObject.SetActive(true);
				btnAttackItems[i].setButtonProperties(item,count); 
				break; 
			}	
		}
	}
	
	/// <summary>
	/// Matches by itemId and hides only the first matching slot.
	/// </summary>
	public void removeButtonUi(SlotItemDO item)
	{
		for(int i=0;i<btnAttackItems.Length;i++)
		{
			if(btnAttackItems[i].SlotItem.itemId.Equals(item.itemId))
			{
				btnAttackItems[i].gameObject.SetActive(false);
				break; 
			}
		}
	}
	
	/// <summary>
	/// Updates the count shown on the first slot whose item has this itemId; with no match, nothing
	/// changes.
	/// </summary>
	public void updateButtonUi(SlotItemDO item,int count)
	{
		for(int i=0;i<btnAttackItems.Length;i++)
		{
			if(btnAttackItems[i].SlotItem.itemId.Equals(item.itemId))
			{
				btnAttackItems[i].setCount(count); 
				break; 
			}
		}
    }

	/// <summary>
	/// Automatic items cost energy and attack at once, with a strength from getUsageValue(payLine).
	/// Quantity and AttackValue items both go to the inventory for later use. Any other type only
	/// reaches printInventory.
	/// </summary>
	public void processAttackData(SlotItemDO pItem,int payLine)
	{
		switch(pItem.attackType)
		{
            case GPC.AttackItemType.Automatic :
            
            energyBarUI.deductEnergy(pItem.energyConsumed);	
            //check which attack animation should be shown
            GPC.CAnim animState	=	(GPC.CAnim)System.Enum.Parse(typeof(GPC.CAnim),pItem.optionalName,true);
            spinner.character.playAnimation(animState,pItem.getUsageValue(payLine));
			break;
			
			case GPC.AttackItemType.Quantity :
				inventory.addItem(this,pItem,payLine); 
				break; 
			
			case GPC.AttackItemType.AttackValue :
				inventory.addItem(this,pItem,payLine); 
				break; 
		}

		inventory.printInventory(); 
	}
	
	/// <summary>
	/// itemName picks the branch. Punch and kick use fixed GPC costs and the character's own
	/// damage, and ignore pItem. ID_DYNAMIC needs pItem.
	/// </summary>
	public void useAttack(string itemName,SlotItemDO pItem)
	{
		switch(itemName)
		{
			case GPC.ID_PUNCH : 
					
					spinner.character.playAnimation(GPC.CAnim.Punch,spinner.Character.PunchDamage);
					energyBarUI.deductEnergy(GPC.PunchEnergyConsuption);
            
					break;
				
			case GPC.ID_KICK:
					
					spinner.character.playAnimation(GPC.CAnim.Kick,spinner.Character.KickDamage);
					energyBarUI.deductEnergy(GPC.KickEnergyConsuption);

					break;
            
            case GPC.ID_DYNAMIC :
            
                    // Energy is deducted before the inventory call. The damage dealt is the Damage
                    // of the InventoryItemDO that useItem returns, not a value on pItem.
                    energyBarUI.deductEnergy(pItem.energyConsumed);	
                    InventoryItemDO item = inventory.useItem(this,pItem); 
                    //check which attack animation should be shown
                    GPC.CAnim animState	=	(GPC.CAnim)System.Enum.Parse(typeof(GPC.CAnim),pItem.optionalName,true);
                    spinner.character.playAnimation(animState,item.Damage);
                    break;
        }
		
        //disable all buttons untill attack animation is completed
		
        if(!GPC.isOpponent(spinner))
            setButtonsEnabled(false);

	}

	/// <summary>
	/// The energy amount depends on the pay line. For a value of 20, the result text reads "20
	/// Energy " and the bar is then filled by 20.
	/// </summary>
	public void processEnergy(SlotItemDO energyItem,int payLine)
	{
		
		
		float energy = energyItem.getUsageValue(payLine);
		
		string text = energy + " Energy ";
		
		spinner.resultTextAnimator(text);
		
		energyBarUI.fillEnergy(energy);
		
	}

	public void fillDebug()
	{
		// Debug helper that requests a fill of 9999 energy.
		energyBarUI.fillEnergy(9999f); 
	}
	
	/// <summary>
	/// When getGameTutorialShowin() returns false, the weights are skipped and botMoveRandom
	/// handles the scripted tutorial turn.
	/// </summary>
	public void botMove()
	{
		if(GPC.isGameOver) return;
		
		if(!PreferenceManager.getGameTutorialShowin())
        {
            botMoveRandom();
            return;
        }
		
		// Roulette pick over botProb. With weights 1, 1, 1 the cumulative bounds are 1, 2, 3, and
		// a roll of 1.4 falls below 2 and picks greedy. The two strategies not picked each gain 1,
		// giving 2, 1, 2, so a strategy becomes less likely the more often it is chosen.
		float cumulativePer = 0;
		
		for(int i=0;i<botProb.Length;i++)
		{
			cumulativePer +=botProb[i];
			botProbCum[i] = cumulativePer;
		}
		
		// Float Random.Range can return the upper bound itself, and such a roll falls to the
		// intelligent branch.
		float randomProb = Random.Range(0f,cumulativePer);
		
		if(randomProb < botProbCum[0])
		{
			botMoveRandom();
			botProb[1] ++;
			botProb[2] += 1;
		}
		
		else if(randomProb < botProbCum[1])
		{
			botMoveGreedy();
			botProb[0] ++;
			botProb[2] += 1;
		}
		
		else 
		{
			botMoveIntelligent();
			botProb[1] ++;
			botProb[0] ++;
		}
	}
	
	/// <summary>
	/// Greedy gathers the affordable punch, kick and active item moves and takes the one with the
	/// largest DoBotMove id. The order of those ids is therefore the bot's preference.
	/// </summary>
	void botMoveGreedy()
	{
		float energy = energyBarUI.Energy;
		
		bool btnPunchState = energy >= GPC.PunchEnergyConsuption;
		bool btnKickState = energy >= GPC.KickEnergyConsuption;
		
		bool[] attackState = { false,false,false};
		
		List<DoBotMove> listMoves = new List<DoBotMove>();
		
		float lastDelay;
		
		// Tutorial path: on step 2 the bot punches and waits the full visibility time. Any other
		// step makes no move and resumes after 0.25 s.
		if(!PreferenceManager.getGameTutorialShowin())
        {
            lastDelay = .25f;
            switch(GPC.TUTORIAL_STEP_NUMBER)
            {
                case 2 :
                OnPunchPressed(); 
                lastDelay = OPPONENT_VISIBILITY_TIME;
                break;
            }
            Invoke("setOpponentButtonVisibility",lastDelay);
            return; 
        }
		
		int rand = Random.Range(0,100);
		
		if(btnPunchState)
		{
			listMoves.Add(new DoBotMove(DoBotMove.PUNCH));
		}
		
		if(btnKickState)
		{
			listMoves.Add(new DoBotMove(DoBotMove.KICK));
		}
		
		for(int i=0;i<btnAttackItems.Length;i++)
		{
			if(btnAttackItems[i].gameObject.activeSelf)
			{
				attackState[i] = energy >= btnAttackItems[i].SlotItem.energyConsumed;
				
				if(attackState[i])
				{
					// Item moves are numbered from DYNAMIC_START by slot index, matching the D1 to
					// D3 cases below.
					listMoves.Add(new DoBotMove(DoBotMove.DYNAMIC_START+i)); 
				}
			}
		}
		
		int randMoveSelect =0;
		if(listMoves.Count>1)
			randMoveSelect = Random.Range(0,listMoves.Count-1);
		
		int selectedMove=DoBotMove.NO_MOVE;
		
		
		if(listMoves.Count!=0)
		{
			for(int i=0;i<listMoves.Count;i++)
			{
				if(listMoves[i].id>selectedMove)
					selectedMove = listMoves[i].id;
			}
		}
		
		lastDelay = OPPONENT_VISIBILITY_TIME;
		
		if(selectedMove==DoBotMove.NO_MOVE)
			lastDelay = .25f;
		
		switch(selectedMove)
		{
			case DoBotMove.PUNCH :
				OnPunchPressed(); 
				Debug.Log("Bot Punch");
				break;
			case DoBotMove.KICK:
				Debug.Log("Bot Kick");
				OnKickPressed(); 
				break;
			case DoBotMove.D1:
				OnAttackItemOne();
				Debug.Log("D1");
				break;
			case DoBotMove.D2:
				OnAttackItemTwo();
				Debug.Log("D2");
				break;
			case DoBotMove.D3:
				OnAttackItemThree();
				Debug.Log("D3");
				break;
			default:
				Debug.Log("Bot No Move");
				break;
		}

	      Invoke("setOpponentButtonVisibility",lastDelay); 
		
	}
	
	/// <summary>
	/// Intelligent works like greedy, but the item scan stops at the first active slot it cannot
	/// afford. The bot then makes no move this turn, even if punch or kick was affordable. Example:
	/// slot 0 affordable and slot 1 not gives NO_MOVE and a 0.25 s resume.
	/// </summary>
	void botMoveIntelligent()
	{
		float energy = energyBarUI.Energy;
		
		bool btnPunchState = energy >= GPC.PunchEnergyConsuption;
		bool btnKickState = energy >= GPC.KickEnergyConsuption;
		
		bool[] attackState = { false,false,false};
		
		List<DoBotMove> listMoves = new List<DoBotMove>();
		
		float lastDelay;
		
		if(!PreferenceManager.getGameTutorialShowin())
        {
            lastDelay = .25f;
            switch(GPC.TUTORIAL_STEP_NUMBER)
            {
                case 2 :
                OnPunchPressed(); 
                lastDelay = OPPONENT_VISIBILITY_TIME;
                break;
            }
            Invoke("setOpponentButtonVisibility",lastDelay);
            return; 
        }
		
		int rand = Random.Range(0,100);
		
			if(btnPunchState)
			{
				listMoves.Add(new DoBotMove(DoBotMove.PUNCH));
			}
			
			if(btnKickState)
			{
				listMoves.Add(new DoBotMove(DoBotMove.KICK));
			}
		
		bool foundUnaffordableItem=false;
		
		for(int i=0;i<btnAttackItems.Length;i++)
		{
			if(btnAttackItems[i].gameObject.activeSelf)
			{
				attackState[i] = energy >= btnAttackItems[i].SlotItem.energyConsumed;
				
				if(attackState[i])
				{
					listMoves.Add(new DoBotMove(DoBotMove.DYNAMIC_START+i)); 
				}
				else
				{
					foundUnaffordableItem=true;
					break;
				}
			}
		}
		

		
		
		
		int randMoveSelect =0;
		if(listMoves.Count>1)
			randMoveSelect = Random.Range(0,listMoves.Count-1);
		
		int selectedMove=DoBotMove.NO_MOVE;
		
		
		if(listMoves.Count!=0)
		{
			if(!foundUnaffordableItem){
				for(int i=0;i<listMoves.Count;i++)
				{
					if(listMoves[i].id>selectedMove)
						selectedMove = listMoves[i].id;
				}
			}
		}
		
		lastDelay = OPPONENT_VISIBILITY_TIME;
		
		if(selectedMove==DoBotMove.NO_MOVE)
			lastDelay = .25f;
		
		switch(selectedMove)
		{
			case DoBotMove.PUNCH :
				OnPunchPressed(); 
				break;
			
			case DoBotMove.KICK:
				OnKickPressed(); 
				break;
			
			case DoBotMove.D1:
				OnAttackItemOne();
				break;
			
			case DoBotMove.D2:
				OnAttackItemTwo();
				break;
			
			case DoBotMove.D3:
				OnAttackItemThree();
				break;
			default:
				break;
		}

          Invoke("setOpponentButtonVisibility",lastDelay); 
		
	}
	
	/// <summary>
	/// Random adds a no-move entry with a 75% chance, then picks uniformly among all entries. With
	/// that entry, punch and kick in the list, each has a one-in-three chance.
	/// </summary>
	void botMoveRandom()
	{
		float energy = energyBarUI.Energy;
		
		bool btnPunchState = energy >= GPC.PunchEnergyConsuption;
		bool btnKickState = energy >= GPC.KickEnergyConsuption;
		
		bool[] attackState = { false,false,false};
		
		List<DoBotMove> listMoves = new List<DoBotMove>();
		
		float lastDelay;
		
		if(!PreferenceManager.getGameTutorialShowin())
        {
            lastDelay = .25f;
            switch(GPC.TUTORIAL_STEP_NUMBER)
            {
                case 2 :
					// On tutorial step 2 the enemy attack is also logged to the gameplay tutorial
					// flow before the punch.
					GAEventLogger.AppendAndLogEvent(ref GAEventLogger.GameplayTutorialFlow,"EnemyAttack");
                OnPunchPressed(); 
                lastDelay = OPPONENT_VISIBILITY_TIME;
                break;
            }
            Invoke("setOpponentButtonVisibility",lastDelay);
            return; 
        }
		
		
		int rand = Random.Range(0,100);
		
		if(rand<75)
		{
			listMoves.Add(new DoBotMove(DoBotMove.NO_MOVE));
		}
		
		if(btnPunchState)
		{
			listMoves.Add(new DoBotMove(DoBotMove.PUNCH));
		}
		
		if(btnKickState)
		{
			listMoves.Add(new DoBotMove(DoBotMove.KICK));
		}
		
		for(int i=0;i<btnAttackItems.Length;i++)
		{
			if(btnAttackItems[i].gameObject.activeSelf)
			{
				attackState[i] = energy >= btnAttackItems[i].SlotItem.energyConsumed;
				
				if(attackState[i])
				{
					listMoves.Add(new DoBotMove(DoBotMove.DYNAMIC_START+i)); 
				}
			}
		}
		
		int randMoveSelect =0;
		// Integer Random.Range excludes its upper bound, so any index from 0 to Count-1 can be
		// picked.
		if(listMoves.Count>1)
			randMoveSelect = Random.Range(0,listMoves.Count);
		
		
		int selectedMove=DoBotMove.NO_MOVE;
		
		if(listMoves.Count!=0)
		{
			selectedMove = listMoves[randMoveSelect].id; 
		}
		
		lastDelay = OPPONENT_VISIBILITY_TIME;
		
		if(selectedMove==DoBotMove.NO_MOVE)
			lastDelay = .25f;
		
		switch(selectedMove)
		{
			case DoBotMove.PUNCH :
				OnPunchPressed(); 
				Debug.Log("Bot Punch");
				break;
			case DoBotMove.KICK:
				Debug.Log("Bot Kick");
				OnKickPressed(); 
				break;
			case DoBotMove.D1:
				OnAttackItemOne();
				Debug.Log("D1");
				break;
			case DoBotMove.D2:
				OnAttackItemTwo();
				Debug.Log("D2");
				break;
			case DoBotMove.D3:
				OnAttackItemThree();
				Debug.Log("D3");
				break;
			default:
				Debug.Log("Bot No Move");
				break;
		}

	      Invoke("setOpponentButtonVisibility",lastDelay); 
		
	}
	
	/// <summary>
	/// Called by name through Invoke after each bot turn. It refreshes the other side's handler,
	/// reached through spinner.opponentSpinner, before handing the turn back.
	/// </summary>
	void setOpponentButtonVisibility()
	{
		spinner.opponentSpinner.energyBarHandler.setButtonsVisibility();
		gameplay.resumeTurn(); 
	}
	
}
