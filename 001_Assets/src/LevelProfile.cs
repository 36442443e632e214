/*
 * Base state for a map level: adventure state, a fail counter and a cloud flag, with subclasses
 * supplying the static LevelInfo through basedata. Setters fire OnChange plus a specific event,
 * and a state change also triggers an achievement check; InitState and UnpdateFromJSONTemplate
 * write the fields without any events.
 */
using UnityEngine;

public class LevelProfile
{
	public class JSONTemplate
	{
	    public int id;
	    public int st;
	    public int fc;
        public int cs;
	}
	
	protected LevelProfile(){}

	public event LevelProfileEventHandler OnChange;
	public event LevelProfileEventHandler OnCoinsChange;
	public event LevelProfileEventHandler OnStateChange;
	
	public virtual LevelInfo basedata
	{
		get
		{
			return null;
		}
	}

	private AdventureState mState;
	public AdventureState state
	{
		get
		{
			return mState;
		}
		set
		{
			if (mState != value)
			{
				mState=value;

				if (OnChange != null) OnChange(this);
				if (OnStateChange != null) OnStateChange(this);
				Profile.instance.achievesManager.CheckAchieves();
			}
		}
	}
	
	private bool mCloudShown;

	public void InitState(AdventureState value) {
		mState = value;
		mCloudShown = false;
	}

	public bool cloudShown
	{
		get
		{
			return mCloudShown;
		}

		set
		{
			if (mCloudShown != value)
			{
				mCloudShown = value;

				if (OnChange != null) OnChange(this);
			}
		}
	}

	public int levelFailCount { get; private set; }

	public void levelFailed()
	{
		levelFailCount++;
		if (OnChange != null) OnChange(this);
	}

	public void resetFails()
	{
		levelFailCount = 0;
		if (OnChange != null) OnChange(this);
	}
	
	public void UnpdateFromJSONTemplate(JSONTemplate template)
    {
        mState = (AdventureState)template.st;
        levelFailCount = template.fc;
        mCloudShown = template.cs == 1;
    }

	public virtual JSONTemplate GetJSONTemplate()
    {
        JSONTemplate template=new JSONTemplate();
        // The id comes from basedata, so a subclass whose basedata depends on state saves a
        // different id per state. When basedata is null, the id stays 0 and only a log is written.
        if (basedata != null)
        {
            template.id = basedata.id;
        }
        else {
			Debug.Log("base data is null, object "+this);
        }
        template.st = (int)state;
        template.fc = levelFailCount;
        template.cs = mCloudShown ? 1 : 0;
        return template;
    }
}
