/*
 * Keeps a game clock that starts from local UTC and is then reset from a web time server. It
 * raises OnTick once per second and owns the persisted set of timed slots. init must run before
 * any slot is built, because each TimeSlot reads TimeManager.instance for its start time and
 * subscribes to OnTick. Slots report completion and cancellation through events, and the manager
 * then unhooks, stops and archives them. Each change to the live list, or to a slot's duration or
 * cooldown, rewrites the whole list as JSON in PlayerPrefs, and init restores it on the next run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
	/// <summary>
	/// Persisted shape: sl holds one entry per live slot, and archived slots are never written.
	/// </summary>
	public class JSONTemplate
	{
		public TimeSlot.JSONTemplate[] sl;
	}

	private const string TIME_MANAGER_KEY = "TimeManager";

	public string timeServerUrl;

	public TimeManagerEventHandler OnInit;

	public TimeManagerEventHandler OnTick;

	/// <summary>
	/// Set only when the server time parsed. Slots that need web sync won't complete while this is
	/// false.
	/// </summary>
	private static bool _webSynchronized;

	/// <summary>
	/// Set once the web time attempt ends, whether it succeeded or fell back to local time.
	/// </summary>
	private static bool _initialized;

	private List<TimeSlot> slots = new List<TimeSlot>();

	private List<TimeSlot> archiveSlots = new List<TimeSlot>();

	private bool logs = true;

	private static TimeManager __instance = null;

	private DateTime _startTime;

	/// <summary>
	/// Tick count at the moment the clock was set. currentTime adds the ticks since then, read as
	/// milliseconds.
	/// </summary>
	private int _startTicks;

	/// <summary>
	/// Last whole second seen by FixedUpdate, so that OnTick fires once per second.
	/// </summary>
	private int prevSeconds;

	public static TimeManager instance {
		get {
			return __instance;
		}
	}

	public static void init(TimeManager instance)
	{
		// The instance is assigned before loadSlots because building each restored slot reads
		// TimeManager.instance.
		__instance = instance;
		__instance.loadSlots();
	}

	private void OnDestroy()
	{
		__instance = null;
	}

	public static bool webSynchronized {
		get {
			return _webSynchronized;
		}
	}

	public static bool initialized {
		get {
			return _initialized;
		}
	}

	private void initStartTime(DateTime time)
	{
		_startTime = time;
		_startTicks = Ticks.ticks();
	}

	/// <summary>
	/// Example: if the clock was set to 12:00:00 when the tick count was 5000, a later count of
	/// 65000 reads as 12:01:00.
	/// </summary>
	public DateTime currentTime {
		get {
			return _startTime.AddSeconds((float)(Ticks.ticks() - _startTicks) * 0.001f);
		}
	}

	private void Awake()
	{
		// Local UTC sets the clock at once, so currentTime works before the web reply arrives.
		initStartTime(DateTime.UtcNow);
		StartCoroutine(initWebTime());
	}

	private void loadSlots()
	{
		// A missing key means nothing was saved. A parse failure is logged, and only the slots
		// loaded before it are kept.
		if (!PlayerPrefs.HasKey("TimeManager")) {
			return;
		}
		try {
			string data = PlayerPrefs.GetString("TimeManager");
			JSONTemplate jSONTemplate = JsonMapper.ToObject<JSONTemplate>(data);
			for (int i = 0; i < jSONTemplate.sl.Length; i++) {
				TimeSlot timeSlot = TimeSlot.FromJSONTemplate(jSONTemplate.sl[i]);
				timeSlot.OnComplete += OnSlotComplete;
				timeSlot.OnCancel += OnSlotCancel;
				timeSlot.OnDurationChange += OnSlotDurationChange;
				timeSlot.OnCooldownChange += OnSlotCooldownChange;
				slots.Add(timeSlot);
			}
		} catch (Exception exception) {
			Debug.LogException(exception);
		}
	}

	private IEnumerator initWebTime()
	{
		// Waits one frame before reading the network configuration.
		yield return null;
		string baseCmsUrl = NetworkConfigurationAccessPoint.connection.cmsUrl;
		WWW loader = new WWW(baseCmsUrl + timeServerUrl);
		yield return loader;
		// On a request error, or a body that can't be parsed, the clock is reset from local UTC
		// and webSynchronized stays false.
		if (loader.error != null) {
			initStartTime(DateTime.UtcNow);
			if (logs) {
				Debug.Log("Web time from local time");
			}
		} else {
			try {
				DateTime currentTime = ParseDateTime(loader.text);
				initStartTime(currentTime);
				_webSynchronized = true;
			} catch (Exception ex) {
				Exception e = ex;
				initStartTime(DateTime.UtcNow);
				if (logs) {
					Debug.Log("Error convert time xml: " + e.ToString());
				}
			}
		}
		// OnInit fires on every path, successful or not.
		_initialized = true;
		if (OnInit != null) {
			OnInit();
		}
	}

	public static DateTime ParseDateTime(string xmlText)
	{
		XMLParser xMLParser = new XMLParser();
		XMLNode xMLNode = xMLParser.Parse(xmlText);
		// Reads the time attribute of the first timestamp element and divides it by 1000 before
		// adding it as milliseconds, so 1500000 becomes 1500 ms after 1970.
		double milliseconds = (double)long.Parse(xMLNode.GetValue("timestamp>0>@time")) / 1000.0;
		DateTime dateTime = new DateTime(1970, 1, 1);
		return dateTime.AddMilliseconds(milliseconds);
	}

	private void FixedUpdate()
	{
		// FixedUpdate can run several times a second, so a change in the whole second decides when
		// OnTick fires. Before initialization, each new second only logs a warning.
		int seconds = Ticks.ticks() / 1000;
		if (prevSeconds != seconds) {
			prevSeconds = seconds;
			if (_initialized) {
				if (OnTick != null) {
					OnTick();
				}
			} else {
				Debug.LogWarning("TIME MANAGER: not initialized");
			}
		}
	}

	public TimeSlot AddSlot(string id, int duration)
	{
		return AddSlot(id, duration, 0, 0, false);
	}

	public TimeSlot AddSlot(string id, int duration, bool needWebSync)
	{
		return AddSlot(id, duration, 0, 0, needWebSync);
	}

	public TimeSlot AddSlot(string id, int duration, int cooldownTimeOn, int cooldownTimeOff)
	{
		return AddSlot(id, duration, cooldownTimeOn, cooldownTimeOff, false);
	}

	/// <summary>
	/// An id that already exists returns the existing slot unchanged, and the new arguments are
	/// ignored. A new slot is hooked to the four events before it is stored and saved.
	/// </summary>
	public TimeSlot AddSlot(string id, int duration, int cooldownTimeOn, int cooldownTimeOff, bool webSync)
	{
		TimeSlot slot = GetSlot(id);
		if (slot != null) {
			return slot;
		}
		slot = new TimeSlot(id, duration, cooldownTimeOn, cooldownTimeOff, webSync);
		slot.OnComplete += OnSlotComplete;
		slot.OnCancel += OnSlotCancel;
		slot.OnDurationChange += OnSlotDurationChange;
		slot.OnCooldownChange += OnSlotCooldownChange;
		slots.Add(slot);
		Save();
		return slot;
	}

	public TimeSlot GetSlot(string id)
	{
		foreach (TimeSlot slot in slots) {
			if (slot.id == id) {
				return slot;
			}
		}
		return null;
	}

	public TimeSlot GetArchiveSlot(string id)
	{
		foreach (TimeSlot archiveSlot in archiveSlots) {
			if (archiveSlot.id == id) {
				return archiveSlot;
			}
		}
		return null;
	}

	public void Reset()
	{
		// Cancelling a slot archives it, which removes it from slots, so the loop walks a copy.
		TimeSlot[] slotsToCancel = slots.ToArray();
		for (int i = 0; i < slotsToCancel.Length; i++) {
			slotsToCancel[i].Cancel();
		}
		// Both lists are replaced after the cancels, and the following Save writes an empty slot
		// array under the key.
		slots = new List<TimeSlot>();
		archiveSlots = new List<TimeSlot>();
		PlayerPrefs.DeleteKey("TimeManager");
		Save();
	}

	/// <summary>
	/// Unhooks the manager's handlers and the slot's tick subscription, so an archived slot stops
	/// ticking and completing. Archived slots are kept only in memory.
	/// </summary>
	private void ArchiveSlot(TimeSlot slot)
	{
		if (slot != null) {
			slot.OnComplete -= OnSlotComplete;
			slot.OnCancel -= OnSlotCancel;
			slot.OnDurationChange -= OnSlotDurationChange;
			slot.OnCooldownChange -= OnSlotCooldownChange;
			slot.Stop();
			slots.Remove(slot);
			archiveSlots.Add(slot);
			Save();
		}
	}

	private void OnSlotComplete(TimeSlot slot)
	{
		if (logs) {
			Debug.Log("Complete slot " + slot.id + ": " + GetTimestamp(slot.startTime) + ", duration: " + slot.duration);
		}
		ArchiveSlot(slot);
	}

	private void OnSlotCancel(TimeSlot slot)
	{
		if (logs) {
			Debug.Log("Cancel slot " + slot.id + ": " + GetTimestamp(slot.startTime) + ", duration: " + slot.duration);
		}
		ArchiveSlot(slot);
	}

	private void OnSlotDurationChange(TimeSlot slot)
	{
		Save();
	}

	private void OnSlotCooldownChange(TimeSlot slot)
	{
		Save();
	}

	private string GetTimestamp(DateTime time)
	{
		// Month/day/year and hour:minute:second, without zero padding.
		string result = time.Month + "/" + time.Day + "/" + time.Year + ", " + time.Hour + ":" + time.Minute + ":" + time.Second;
		return result;
	}

	/// <summary>
	/// Writes only the live slots, so archived slots are gone after the next load.
	/// </summary>
	private void Save()
	{
		JSONTemplate jSONTemplate = new JSONTemplate();
		jSONTemplate.sl = new TimeSlot.JSONTemplate[slots.Count];
		for (int i = 0; i < slots.Count; i++) {
			jSONTemplate.sl[i] = slots[i].GetJSONTemplate();
		}
		string value = JsonMapper.ToJson(jSONTemplate);
		PlayerPrefs.SetString("TimeManager", value);
	}
}
