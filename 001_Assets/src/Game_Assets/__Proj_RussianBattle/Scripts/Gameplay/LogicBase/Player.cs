/*
 * Holds one side's match state: three chip colour counts, a warriors counter, its race and enemy,
 * and the game, user id and human and arena flags stored by init, which must run before
 * requestUnit uses the game. State changes go out through events: stone counts, move start, lock
 * and end, warrior count, and passive-ability hooks. canBuyUnit checks cost and the counter cap;
 * requestUnit counts the warrior and forwards the unit id with this player's user id to the game,
 * without touching chips.
 */
using UnityEngine;

public class Player : MonoBehaviour {

    public delegate void PlayerEventHandler(Player player);
    public delegate void PlayerWarriorCounter(int warriorCounter);
    public delegate void PlayerAbilityHandler();
    public delegate void PlayerChipsAbilityHandler(ChipKindLocal matched);
    
    public event PlayerEventHandler OnStonesCountChange;
    public event PlayerEventHandler OnStartMove;
	public event PlayerEventHandler OnLockMove;
    public event PlayerEventHandler OnEndMove;
	public event PlayerWarriorCounter OnWarriorCounterChange;
    public event PlayerAbilityHandler OnStartUsePassiveAbility;
    public event PlayerAbilityHandler OnUpdateUsePassiveAbility;
    public event PlayerAbilityHandler OnAttackUsePassiveAbility;
    public event PlayerChipsAbilityHandler OnChipsMatchUsePassiveAbility;

	private Game _game;
	public Game game
	{
		get{
			return _game;
		}
	}

	private long _userId;
	public long userId
	{
		get{
			return _userId;
		}
	}

	private bool _isHuman;
	public bool isHuman
	{
		get{
			return _isHuman;
		}
	}

    protected bool _isArena;

	public Race race;
	public Player enemy;
	/// <summary>
	/// Counts warriors requested this move; EndMove resets it and canBuyUnit refuses once IsMax is
	/// true.
	/// </summary>
	public WarriorsCounter warriorsCounter = new WarriorsCounter();

	public void init(bool isHuman, Game game, long userId, bool isArena)
	{
		this._isHuman = isHuman;
		this._game = game;
		this._userId = userId;
        this._isArena = isArena;
	}

    #region Chips variables
    private int mBlueCount;
    public int blueCount
    {
        get
        {
            return mBlueCount;
        }
        // Raises OnStonesCountChange only on an actual change; the green and purple setters follow
        // the same rule.
        set
        {
		    if (mBlueCount != value)
		    {
			    mBlueCount = value;
			    if (OnStonesCountChange != null)
				    OnStonesCountChange(this);
		    }
        }
    }

    private int mGreenCount;
    public int greenCount
    {
        get
        {
            return mGreenCount;
        }
        set
        {
			if (mGreenCount != value)
			{
				mGreenCount = value;
				if (OnStonesCountChange != null)
					OnStonesCountChange (this);
			}
        }
    }

    private int mPurpleCount;
    public int purpleCount
    {
        get
        {
            return mPurpleCount;
        }
        set
        {
			if (mPurpleCount != value)
			{
				mPurpleCount = value;
				if (OnStonesCountChange != null)
					OnStonesCountChange (this);
			}
        }
    }

    /// <summary>
    /// Writes the backing fields directly so all three colours change under one
    /// OnStonesCountChange, raised even for a zero cost.
    /// </summary>
    public void SubstractCost(WarriorCost cost)
    {
        mBlueCount -= cost.blue;
        mGreenCount -= cost.green;
        mPurpleCount -= cost.purple;
		if (OnStonesCountChange != null)
			OnStonesCountChange (this);
    }

    public void setChipCounts(WarriorCost cost)
    {
        mBlueCount = cost.blue;
        mGreenCount = cost.green;
        mPurpleCount = cost.purple;
        if (OnStonesCountChange != null)
            OnStonesCountChange(this);
    }
	#endregion

    /// <summary>
    /// stealChance is a percentage: whole hundreds are sure chips and the remainder is the chance
    /// of one more. E.g. 245 gives 2 sure chips, and a draw of 0 to 100 below 45 adds a third.
    /// </summary>
    public WarriorCost ChipsSteal(float stealChance)
    {
        int chipsCount = (int)stealChance / 100; // если 245, то 2
        float chance = stealChance - (chipsCount * 100); // и 45%
        int randDelta = Random.Range(0, 101); // 0 - 100. и 45.f
        chipsCount += randDelta < chance ? 1 : 0; //+ 1 шанс или не будет призовано

        int stealedChipsCount = 0; // Сколько сейчас уже урезано
        int stolenBlue = 0, stolenGreen = 0, stolenPurple = 0;
        // Local copies cap how many of each colour can be taken at what the player holds; the real
        // counts change only after the loop.
        int blueIterator = blueCount, greenIterator = greenCount, purpleIterator = purpleCount;

        // Each pass offers blue, green, then purple one chip each, ending on the target or when
        // every colour is used up, so a player with few chips loses fewer than chipsCount.
        while (stealedChipsCount < chipsCount) // потратим столько фишек сколько рассчитали
        {         
            if (blueIterator <= 0 && greenIterator <= 0 && purpleIterator <= 0) break;

            // Int Random.Range excludes the max, so this gives 0 or 1 while blue remains and 0
            // once it is gone; the local shadows the blueCount property, hence the this. prefix
            // below.
            int blueCount = Random.Range(0, blueIterator > 0 ? 2 : 0);
            stolenBlue += blueCount;
            stealedChipsCount += blueCount;
            blueIterator -= blueCount;
            if (stealedChipsCount == chipsCount) break;

            int greenCount = Random.Range(0, greenIterator > 0 ? 2 : 0);
            stolenGreen += greenCount;
            stealedChipsCount += greenCount;
            greenIterator -= greenCount;
            if (stealedChipsCount == chipsCount) break;

            int purpleCount = Random.Range(0, purpleIterator > 0 ? 2 : 0);
            stolenPurple += purpleCount;
            stealedChipsCount += purpleCount;
            purpleIterator -= purpleCount;
            if (stealedChipsCount == chipsCount) break;
            
        }

        // The setters raise OnStonesCountChange once per colour that changed, up to three times.
        this.blueCount -= stolenBlue;
        this.purpleCount -= stolenPurple;
        this.greenCount -= stolenGreen;

        return new WarriorCost() { blue = stolenBlue, green = stolenGreen, purple = stolenPurple };
    }

	#region Method
	protected void DispatchOnStartMove()
    {
      if(this.OnStartMove != null)
          OnStartMove(this);
    }

	protected void DispatchOnLockMove()
	{
		if(this.OnLockMove != null)
			OnLockMove(this);
	}

	protected void DispatchOnEndMove()
    {
        if (this.OnEndMove != null)
            OnEndMove(this);
    }

    public virtual void StartMove()
    {
       DispatchOnStartMove();
    }

	public virtual void LockMove()
	{
		DispatchOnLockMove ();
	}

    /// <summary>
    /// Resets the counter before reporting it, so listeners see the reset value before OnEndMove.
    /// </summary>
    public virtual void EndMove()
    {
        this.warriorsCounter.Reset();
		UpdateWarriorCounter (warriorsCounter.GetData ());
		DispatchOnEndMove();
    }

    public void unitCreated()
    {
        UpdateWarriorCounter(this.warriorsCounter.GetData());
    }

	public bool canBuyUnit(BaseUnitProfile unit)
	{
		WarriorCost cost = unit.cost;
		return cost.blue <= blueCount && cost.green <= greenCount && cost.purple <= purpleCount && warriorsCounter.IsMax() == false;
	}

	/// <summary>
	/// Increments the counter before sending the request; chip counts are left unchanged here.
	/// </summary>
	public void requestUnit(BaseUnitProfile unit)
	{
        this.warriorsCounter.Increase();
		game.requestUnit(this._userId,unit.Id);
	}

	public void UpdateWarriorCounter(int warriorCount)
	{
		if(OnWarriorCounterChange != null)
			OnWarriorCounterChange(warriorCount);
	}

    protected void UsePassiveAbilityOnStart()
    {
        if (OnStartUsePassiveAbility != null)
            OnStartUsePassiveAbility();
    }

    protected void UsePassiveAbilityOnUpdate()
    {
        if (OnUpdateUsePassiveAbility != null)
            OnUpdateUsePassiveAbility();
    }

    protected void UsePassiveAbilityOnAttack()
    {
        if (OnAttackUsePassiveAbility != null)
            OnAttackUsePassiveAbility();
    }

    public void UsePassiveAbilityOnChipsMatched(ChipKindLocal matchedKind)
    {
        if (OnChipsMatchUsePassiveAbility != null)
            OnChipsMatchUsePassiveAbility(matchedKind);
    }
	#endregion
}
