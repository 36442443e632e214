/*
 * Counts down on a button by lighting its lamps one at a time once StartTimer is called, then
 * raises OnComplete. The delays come from Info according to place, except for chests, which use
 * fixed values.
 */
using UnityEngine;

public class LampButton : MonoBehaviour {
	bool started = false;

	public LampButtonPlace place;
	public GameObject[] lamps;

	int lampNum = 0;

	public event LampButtonEventHandler OnComplete;

	float startDelay;
	float lampDelay;
	
	float startTime;

	void Start () {
		// A place not listed here leaves both delays at 0, so the lamps light on consecutive
		// frames.
		switch(place) {
		case LampButtonPlace.Awards:
			startDelay = Info.collectorStartTime;
			lampDelay = Info.collectorDelayTime;
			break;
		
		case LampButtonPlace.Warning:
			startDelay = Info.raidStartTime;
			lampDelay = Info.raidDelayTime;	
			break;

		case LampButtonPlace.SeaEnd:
			startDelay = Info.seaStartTime;
			lampDelay = Info.seaDelayTime;
			break;

		case LampButtonPlace.Chest:
			startDelay = 5f;
			lampDelay = 1f;
			break;
		}

		foreach(GameObject lamp in lamps) {
			lamp.SetActive(false);
		}
	}

	public void StartTimer() {
		started = true;
		startTime = Time.time;
	}

	/// <summary>
	/// Stopping keeps lampNum, so a later StartTimer resumes from the next lamp with a fresh delay.
	/// </summary>
	public void StopTimer() {
		started = false;
	}

	void Update () {
		if(!started) {
			return;
		}
		float now = Time.time;
		float interval = now - startTime;
		// startTime is reset after each lamp, so the delays run between lamps. With place Chest
		// and three lamps, the lamps light at 5, 6 and 7 seconds and OnComplete fires at 8.
		if((lampNum == 0 && interval >= startDelay) || (lampNum > 0 && lampNum < lamps.Length && interval >= lampDelay)) {
			lamps[lampNum].SetActive(true);
			SoundManager.instance.playEffect(SoundID.awardsLamp);
			startTime = Time.time;
			lampNum++;
		} else if(lampNum == lamps.Length && interval >= lampDelay) {
			foreach(GameObject lamp in lamps) {
				lamp.SetActive(true);
			}
			// Pushing lampNum past lamps.Length makes both conditions false afterwards, so
			// OnComplete fires only once.
			lampNum++;
			if(OnComplete != null) {
				OnComplete();
			}
		}
	}
}
