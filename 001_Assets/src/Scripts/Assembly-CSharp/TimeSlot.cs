/*
 * Runs a countdown that starts when the slot is built, measuring elapsed time against
 * TimeManager's current time. The slot subscribes to TimeManager's tick. On each tick it raises
 * OnTick, may switch the cooldown flag off, and calls Complete once the duration has passed.
 * Completion waits while web sync is required but not yet reached. Complete and Cancel only set
 * state and raise events; only Stop unsubscribes from ticks. GetJSONTemplate and FromJSONTemplate
 * save and rebuild the slot, including its start time.
 */
using System;
using LitJson;
using UnityEngine;

public class TimeSlot
{
	public class JSONTemplate
	{
		public string id;

		public int du;

		public int cb;

		public int ce;

		public int cd;

		public string st;

		public int ws;
	}

	public string id;

	private int mDuration;

	private int mCooldownTimeOn;

	private int mCooldownTimeOff;

	private bool mCooldownOn;

	private bool mNeedWebSynchronize;

	public TimeSlot(string id, int duration)
	{
		Init(id, duration, 0, 0, false);
	}

	public TimeSlot(string id, int duration, bool needWebSync)
	{
		Init(id, duration, 0, 0, needWebSync);
	}

	public TimeSlot(string id, int duration, int cooldownTimeOn, int cooldownTimeOff)
	{
		Init(id, duration, cooldownTimeOn, cooldownTimeOff, false);
	}

	public TimeSlot(string id, int duration, int cooldownTimeOn, int cooldownTimeOff, bool needWebSync)
	{
		Init(id, duration, cooldownTimeOn, cooldownTimeOff, needWebSync);
	}

	public event TimeSlotEventHandler OnTick;

	public event TimeSlotEventHandler OnComplete;

	public event TimeSlotEventHandler OnCancel;

	public event TimeSlotEventHandler OnDurationChange;

	public event TimeSlotEventHandler OnCooldownChange;

	public TimeSlotState state { get; private set; }

	public DateTime startTime { get; private set; }

	public int duration {
		get {
			return mDuration;
		}
		set {
			if (mDuration != value) {
				mDuration = value;
				// Lengthening the duration can switch cooldown on. With cooldownTimeOn 300, a new
				// duration leaving 400 s remaining sets cooldownOn, which raises OnCooldownChange
				// before OnDurationChange.
				if (cooldownTimeOn > 0 && restSeconds >= cooldownTimeOn) {
					cooldownOn = true;
				}
				if (this.OnDurationChange != null) {
					this.OnDurationChange(this);
				}
			}
		}
	}

	public int elapsedSeconds {
		get {
			return (int)(TimeManager.instance.currentTime - startTime).TotalSeconds;
		}
	}

	public int restSeconds {
		get {
			return duration - elapsedSeconds;
		}
	}

	public DateTime endTime {
		get {
			return startTime.AddSeconds(duration);
		}
	}

	public float normalizedTime {
		get {
			// Elapsed time over duration, clamped to 0..1; 30 s elapsed of 120 gives 0.25.
			float progress = (float)elapsedSeconds / (float)duration;
			progress = Mathf.Min(Mathf.Max(progress, 0f), 1f);
			return progress;
		}
	}

	public int cooldownTimeOn {
		get {
			return mCooldownTimeOn;
		}
		set {
			if (mCooldownTimeOn != value) {
				mCooldownTimeOn = value;
				if (this.OnCooldownChange != null) {
					this.OnCooldownChange(this);
				}
			}
		}
	}

	public int cooldownTimeOff {
		get {
			return mCooldownTimeOff;
		}
		set {
			if (mCooldownTimeOff != value) {
				mCooldownTimeOff = value;
				if (this.OnCooldownChange != null) {
					this.OnCooldownChange(this);
				}
			}
		}
	}

	public bool cooldownOn {
		get {
			return mCooldownOn;
		}
		set {
			if (mCooldownOn != value) {
				mCooldownOn = value;
				if (this.OnCooldownChange != null) {
					this.OnCooldownChange(this);
				}
			}
		}
	}

	public int cooldownCost {
		get {
			// Remaining seconds become minutes, are divided by 5.99 and rounded up. For example,
			// 600 s gives 10 / 5.99 ≈ 1.67, so the cost is 2; once overdue the cost is zero or
			// below.
			return (int)Mathf.Ceil((float)restSeconds / 60f / 5.99f);
		}
	}

	public bool needWebSynchronize {
		get {
			return mNeedWebSynchronize;
		}
	}

	private void Init(string id, int duration, int cooldownTimeOn, int cooldownTimeOff, bool needWebSync)
	{
		this.id = id;
		mDuration = duration;
		mNeedWebSynchronize = needWebSync;
		mCooldownTimeOn = cooldownTimeOn;
		// A non-positive off-threshold falls back to cooldownTimeOn. When both are 0, the cooldown
		// checks in the duration setter and OnTimeTick never fire.
		mCooldownTimeOff = ((cooldownTimeOff <= 0) ? mCooldownTimeOn : cooldownTimeOff);
		startTime = TimeManager.instance.currentTime;
		// The slot keeps receiving ticks until Stop removes this handler.
		TimeManager.instance.OnTick += OnTimeTick;
		state = TimeSlotState.Started;
	}

	public void Stop()
	{
		TimeManager.instance.OnTick -= OnTimeTick;
	}

	public void Complete()
	{
		state = TimeSlotState.Completed;
		if (this.OnComplete != null) {
			this.OnComplete(this);
		}
	}

	public void Cancel()
	{
		state = TimeSlotState.Canceled;
		if (this.OnCancel != null) {
			this.OnCancel(this);
		}
	}

	private void OnTimeTick()
	{
		if (this.OnTick != null) {
			// Subscriber exceptions are logged and swallowed, so the cooldown and completion
			// checks below still run.
			try {
				this.OnTick(this);
			} catch (Exception exception) {
				Debug.LogError("Error in subscribers of OnTick event");
				Debug.LogException(exception);
			}
		}
		if (cooldownTimeOff > 0 && restSeconds <= cooldownTimeOff) {
			Debug.Log("COOLDOWN");
			cooldownOn = false;
		}
		// Returns early until the elapsed time reaches the duration.
		if (!((TimeManager.instance.currentTime - startTime).TotalSeconds >= (double)duration) && restSeconds >= 0) {
			return;
		}
		// A slot that needs web sync retries completion on later ticks until TimeManager reports
		// it is synchronized.
		if (mNeedWebSynchronize && !TimeManager.webSynchronized) {
			return;
		}
		Debug.Log("COMPLETE");
		// The handler stays subscribed, so Complete runs again on every later tick until Stop is
		// called.
		Complete();
	}

	public JSONTemplate GetJSONTemplate()
	{
		// Flags are stored as 1/0 and the start time as a tick-count string, so the exact start
		// can be rebuilt.
		return new JSONTemplate
		{
			id = id,
			du = duration,
			st = startTime.Ticks.ToString(),
			cb = cooldownTimeOn,
			ce = cooldownTimeOff,
			cd = (cooldownOn ? 1 : 0),
			ws = (mNeedWebSynchronize ? 1 : 0)
		};
	}

	public static TimeSlot FromJSONTemplate(JSONTemplate template)
	{
		// The constructor sets startTime to now and cooldownOn to false; the initializer then
		// overwrites both. It assigns the field directly, so OnCooldownChange is not raised.
		// long.Parse throws if st is malformed.
		return new TimeSlot(template.id, template.du, template.cb, template.ce, template.ws == 1)
		{
			startTime = new DateTime(long.Parse(template.st)),
			mCooldownOn = (template.cd == 1)
		};
	}
}
