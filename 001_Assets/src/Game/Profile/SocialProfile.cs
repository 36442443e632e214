/*
 * Data types for collection wheels, a player's social profile, and shared social bonuses. Most
 * SocialProfile property setters store the value and raise OnProfileFieldChange with the field
 * name, old value and new value. Bonus changes from SharedBonuses arrive as a "sharedBonuses"
 * change with null values. SocialSharedBonuses tracks one flag per network, a list of bonuses
 * unique by name, and an end time. Once all three flags are true, it sets IsAllBonuses and raises
 * GetAllBonuses. Only fbid, nick, seaRecords and bonuses are saved and restored through
 * JSONTemplate.
 */
using System;
using System.Collections.Generic;

public class CollectionItem
{
	public int ID;
	public int Index;
	public int Rate;
}

public class SocialCollectionWheel
{
	public int Diff;
	public List<CollectionItem> Items;
}

public class SocialCollections
{
	public SocialCollectionWheel Main;
	public SocialCollectionWheel Support;
	public Dictionary<int, int> Items;
	public DateTime TimeSpin;
	public int SpinCost;
}

public class SocialProfile
{
	public SocialSharedBonuses SharedBonuses;
	public SocialCollections SocialCollections;

	public event ProfileFieldChangedEventHandler OnProfileFieldChange;

	/// <summary>
	/// These fields are public. Writing them directly skips the change event that the matching
	/// properties raise.
	/// </summary>
	public long _facebookSyncId;
	public string _nick;
	public string _imageUrl;
	
	public long facebookSyncId { 
		get {
			return _facebookSyncId;
		}
		// Raises the change event even when the value is unchanged.
		set {
			var old = this._facebookSyncId;
			this._facebookSyncId = value;
			callFieldChangedHandler("facebookSyncId", old, value);
		}
	}

	public string nick { 
		get {
			return _nick;
		}
		set {
			var old = this._nick;
			this._nick = value;
			callFieldChangedHandler("nick", old, value);
		}
	}

	public string imageUrl { 
		get {
			return _imageUrl;
		}
		set {
			var old = this._imageUrl;
			this._imageUrl = value;
			callFieldChangedHandler("imageUrl", old, value);
		}
	}
	
	private FBFriendList _fbFriends;
	public FBFriendList fbFriends {
		get {
			// The getter creates an empty list on first read, so it never returns null. That
			// creation raises no change event.
			if (_fbFriends == null) _fbFriends = new FBFriendList();
			return _fbFriends;
		}
		set {
			var old = _fbFriends;
			_fbFriends = value;
			callFieldChangedHandler("fbFriends", old, value);
		}
	}

	/// <summary>
	/// Friend ids are compared as strings. Reads the backing field, so no list is created here.
	/// Returns null when there is no list or no match.
	/// </summary>
	public BasicUserData getFriendById(long id) {
		string strId = id.ToString();
		if (_fbFriends != null && _fbFriends.data != null) {
			return _fbFriends.data.Find(x => x.id == strId);
		} else {
			return null;
		}
	}

	private List<taltalia.model.SharedFriend> _serverFriends;
	public List<taltalia.model.SharedFriend> serverFriends {
		get {
			if (_serverFriends == null) _serverFriends = new List<taltalia.model.SharedFriend>();
			return _serverFriends;
		}
		set {
			var old = _serverFriends;
			_serverFriends = value;
			callFieldChangedHandler("serverFriends", old, value);
		}
	}

	private List<int> _giftsForInvites;
	public List<int> giftsForInvites {
		get {
			// Unlike fbFriends, this may return null.
			return _giftsForInvites;
		}
		set {
			var old = _giftsForInvites;
			_giftsForInvites = value;
			callFieldChangedHandler("giftsForInvites", old, value);
		}
	}

	private List<taltalia.model.SharedGift> _giftsFromFriends;
	public List<taltalia.model.SharedGift> giftsFromFriends {
		get { return _giftsFromFriends; }
		set {
			var old = _giftsFromFriends;
			_giftsFromFriends = value;
			callFieldChangedHandler("giftsFromFriends", old, value);
		}
	}
	
	private FBInvitableFriendList _fbInvitableFriends;
	public FBInvitableFriendList fbInvitableFriends {
		get {
			if (_fbInvitableFriends == null) _fbInvitableFriends = new FBInvitableFriendList();
			return _fbInvitableFriends;
		}
		set {
			FBInvitableFriendList old = _fbInvitableFriends;
			_fbInvitableFriends = value;
			callFieldChangedHandler("fbInvitableFriends", old, value);
		}
	}

	private List<long> _fbFriendsWithInvite;
	public List<long> FbFriendsWithInviteIDs { 
		get { return _fbFriendsWithInvite; }
		set {
			var old = _fbFriendsWithInvite;
			_fbFriendsWithInvite = value;
			// The event name differs from the property name, and handlers see
			// "fbFriendsWithInvite".
			callFieldChangedHandler("fbFriendsWithInvite", old, value);
		}
	}

	private int _sendFriendInviteCount;
	public int SendFriendInviteCount {
		get { return _sendFriendInviteCount; }
		set {
			var old = _sendFriendInviteCount;
			_sendFriendInviteCount = value;
			callFieldChangedHandler("sendFriendInviteCount", old, value);
		}
	}

	private int _sendFriendInviteTaken;
	public int SendFriendInviteTaken {
		get { return _sendFriendInviteTaken; }
		set {
			var old = _sendFriendInviteTaken;
			_sendFriendInviteTaken = value;
			callFieldChangedHandler("sendFriendInviteTaken", old, value);
		}
	}

	private FriendSeaRecord[] _seaRecords;
	public FriendSeaRecord[] seaRecords {
		get { return _seaRecords; }
		set {
			var old = _seaRecords;
			_seaRecords = value;
			callFieldChangedHandler("seaRecords", old, value);
		}
	}

	public SocialProfile()
	{
		this.SharedBonuses = new SocialSharedBonuses();
		// Forwards every bonus change to profile listeners.
		this.SharedBonuses.DataChanging += this.BonusesChanged;
	}

	public bool IsGuest()
	{
		// An id of 0 counts as a guest, which is also the value before any sync.
		return this._facebookSyncId == 0;
	}

	// Util Methods
	
	private void callFieldChangedHandler(string fieldName, object oldValue, object newValue) {
		ProfileFieldChangedEventHandler handler = OnProfileFieldChange;
		if (handler != null) handler(this, fieldName, oldValue, newValue);
	}

    private void BonusesChanged()
    {
        this.callFieldChangedHandler("sharedBonuses", null, null);
    }

	/// <summary>
	/// Writes backing fields, so nick and id raise no events. The bonus update does raise one,
	/// because BonusEndTime calls DataChanging, which reaches BonusesChanged.
	/// </summary>
	public void UpdateFromJSONTemplate(JSONTemplate template) {
		this._facebookSyncId = template.fbid;
		this._nick = template.nick;
		this._seaRecords = template.seaRecords;

		if (template.bonuses != null)
		{
			this.SharedBonuses.UpdateFromJSONTemplate(template.bonuses);
		}
	}
	
	/// <summary>
	/// Only these four fields are saved. imageUrl, friends and gifts are not.
	/// </summary>
	public JSONTemplate GetJSONTemplate() {
		return new JSONTemplate {
			fbid = this._facebookSyncId,
			nick = this._nick,
			seaRecords =  this._seaRecords,
			bonuses = this.SharedBonuses.GetJSONTemplate()
		};
	}

	public class JSONTemplate {
		public long fbid;
		public string nick;
        public FriendSeaRecord[] seaRecords;
		public SocialSharedBonuses.JSONTemplate bonuses;
	}
}

public class SocialBonus
{
	public int Percents;
	public int EffectType;
	public string BonusName;

	public SocialBonus(int percent, int effectType, string name)
	{
		Percents = percent;
		EffectType = effectType;
		BonusName = name;
	}
	
	public class JSONTemplate {
		public int pc; // Percents
		public int eftype; // EffectType
		public string nm; // BonusName
	}
}


public class SocialSharedBonuses
{
	public List<SocialBonus> Bonuses;

	// Время окончания действия бонусов
	private DateTime bonusEndTime = new DateTime();

    /// <summary>
    /// Starts as an empty delegate, so it can be invoked without a null check. The same holds for
    /// GetAllBonuses.
    /// </summary>
    public Action DataChanging = delegate { };

    public Action GetAllBonuses = delegate { };

	public bool IsAllBonuses = false;

    public SocialSharedBonuses()
    {
        this.Bonuses = new List<SocialBonus>();

        // Routes data from PowerBasketTab.FakeFacebookData into RecievedFakeData.
        PowerBasketTab.FakeFacebookData += RecievedFakeData;
    }

	public DateTime BonusEndTime
	{
		 get
		 {
		     return bonusEndTime;
		 }
		 // Moving the end time later clears all flags and replaces the list. An earlier or equal
		 // time keeps them. DataChanging fires on every set.
		 set
		 {
             if (value > bonusEndTime)
             {
                 IsAllBonuses = IsInstagram = IsTwitter = IsFacebook = false;

                 Bonuses = new List<SocialBonus>();
             }

		     bonusEndTime = value; 

             DataChanging();
         }
	}

    #region Bonuses Flags

    private bool isInstagram;
    private bool isTwitter;
    private bool isFacebook;

    /// <summary>
    /// Setting a flag runs CheckAllBonuses. Clearing a flag never resets IsAllBonuses.
    /// </summary>
    public bool IsInstagram
    {
        get { return isInstagram; }
        set
        {
            isInstagram = value;
            this.CheckAllBonuses();
        }
    }

    public bool IsTwitter
    {
        get { return isTwitter; }
        set
        {
            isTwitter = value;
            this.CheckAllBonuses();
        }
    }

    public bool IsFacebook
    {
        get { return isFacebook; }
        set
        {
            isFacebook = value;
            this.CheckAllBonuses();
        }
    }

    #endregion

	#region

    public void RecievedFakeData(taltalia.network.data.ChickOpenResultData resultData)
    {
        // Uses only the first element of Chicks.
        this.RecieveChickenBonus(resultData.Chicks[0]);
    }

	public void RecieveChickenBonus(taltalia.model.SharedChick bonus)
	{
        string name;

        // Known types set their network flag, and any other type gets the name "Body" with no
        // flag. Setting a flag may raise GetAllBonuses before the bonus below is added.
        switch (bonus.Type)
	    {
			case taltalia.enums.ChickenType.instagramm:
                this.IsInstagram = true;
                name = "Instagram";
                break;

			case taltalia.enums.ChickenType.facebook:
				this.IsFacebook = true;
                name = "Facebook";
                break;

			case taltalia.enums.ChickenType.twitter:
                this.IsTwitter = true;
                name = "Twitter";
                break;

	        default:
	            name = "Body";
	            break;
        }

        if (this.Bonuses == null)
        {
            this.Bonuses = new List<SocialBonus>();
        }

        var addedBonus = new SocialBonus(bonus.Percent, bonus.BonusType, name);
        bool unic = true;

        // Bonuses are unique by name. A second bonus with the same name is dropped and keeps the
        // existing percent, but DataChanging still fires.
        foreach (var sharedBonus in this.Bonuses)
        {
            if (sharedBonus.BonusName.Equals(addedBonus.BonusName))
            {
                unic = false;
            }
        }

        if (unic)
        {
            this.Bonuses.Add(addedBonus);
        }

        this.DataChanging();
    }
	#endregion

	/// <summary>
	/// Returns the first exact name match, or null.
	/// </summary>
	public SocialBonus GetBonus(string bonusName)
	{
		foreach (SocialBonus bonus in Bonuses)
		{
			if (bonus.BonusName.Equals(bonusName))
				return bonus;
		}

		return null;
	}
	
	/// <summary>
	/// Only ever sets the flag to true. GetAllBonuses is raised again each time a flag is set while
	/// all three are true.
	/// </summary>
	private void CheckAllBonuses()
	{
		if (IsInstagram && IsTwitter && IsFacebook)
		{
			IsAllBonuses = true;
			this.GetAllBonuses();
		}
	}

	public void UpdateFromJSONTemplate(JSONTemplate template)
	{
		// dt holds DateTime ticks as a string. Going through the setter may clear the existing
		// bonuses if the time is later.
		BonusEndTime = new DateTime(long.Parse(template.dt));

		IsInstagram = Convert.ToBoolean(template.inst);
		IsFacebook = Convert.ToBoolean(template.fb);
		IsTwitter = Convert.ToBoolean(template.tw);
		// Overwrites whatever the flag setters derived. For example, inst=fb=tw=1 with all=0 sets
		// IsAllBonuses true and raises GetAllBonuses, then sets IsAllBonuses back to false.
		IsAllBonuses = Convert.ToBoolean(template.all);

		// Saved bonuses are appended, so bonuses kept by an earlier or equal end time remain in
		// the list.
		foreach (SocialBonus.JSONTemplate socBon in template.bonuses)
		{
			var bonus = new SocialBonus(
				socBon.pc,
				socBon.eftype,
				socBon.nm);
			
			Bonuses.Add(bonus);
		}
	}
	
	public JSONTemplate GetJSONTemplate()
	{
		JSONTemplate result = new JSONTemplate();

		// Ticks as a string round-trip exactly through long.Parse in UpdateFromJSONTemplate.
		result.dt = BonusEndTime.Ticks.ToString();

		// Booleans are stored as 1 or 0.
		result.inst = Convert.ToInt32(this.IsInstagram);
		result.fb = Convert.ToInt32(this.IsFacebook);
		result.tw = Convert.ToInt32(this.IsTwitter);

		result.all = Convert.ToInt32(this.IsAllBonuses);

		result.bonuses = new SocialBonus.JSONTemplate[this.Bonuses.Count];
		for (int i = 0; i < this.Bonuses.Count; i++)
		{
			result.bonuses[i] = new SocialBonus.JSONTemplate();
			result.bonuses[i].pc = this.Bonuses[i].Percents;
			result.bonuses[i].eftype = this.Bonuses[i].EffectType;
			result.bonuses[i].nm = this.Bonuses[i].BonusName;
		}

		return result;
	}

	public class JSONTemplate
	{
		public string dt;
		public SocialBonus.JSONTemplate[] bonuses;

        public int inst;
        public int fb;
        public int tw;
        public int all;	
    }
}
