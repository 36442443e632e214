/// <summary>
/// Holds the count and busy state of one sea boost described by a SeaBoostInfo, with its kind cast
/// from the info id. The count and busy setters fire their events only when the value actually
/// changes. JSON save and restore carry just the id and the count.
/// </summary>
public class SeaBoostProfile {
	public SeaBoostKind kind;
	public SeaBoostInfo info;
	private int mCount;
	private bool mBusy;

	
		
	public SeaBoostProfile(SeaBoostInfo info, int initCount = 0) {
		this.info = info;
		this.mCount = initCount;
		this.kind = (SeaBoostKind)info.id;
        this.timeRemain = 0;
	}
	
	public event SeaBoostProfileEventHandler  OnCountChange;
	public event SeaBoostProfileEventHandler  OnBusyChange;
	public float timeRemain { get; set; }
	public int count { 
		get { return mCount; }
		set {
			if (mCount != value) {
				mCount = value;
				if (OnCountChange!=null)
					OnCountChange(this);
			}
		}
	}
	public bool busy { 
		get { return mBusy; }
		set {
			if (mBusy != value) {
                // Runs on every real change, including back to false, so timeRemain restarts at
                // the full duration whenever busy flips.
                this.timeRemain = info.duration;
				mBusy = value;
				if (OnBusyChange!=null)
					OnBusyChange(this);
			}
		}
	}

	public void UnpdateFromJSONTemplate(JSONTemplate template) {
		// Writes the field directly, so loading does not raise OnCountChange.
		this.mCount = template.cn;
	}
	public JSONTemplate GetJSONTemplate() {
		return new JSONTemplate {
			id = this.info.id,
			cn = this.mCount,
		};
	}
	public class JSONTemplate {
		public int id;
		public int cn;
	}
}
