/*
 * Keeps developer chip and bonus settings across runs as a JSON string in PlayerPrefs. Awake
 * copies a saved string into the static ChipsSettings flags and Game bonus counts, and
 * SaveSettings writes the current static values back, so the two must map the same fields in the
 * same way. OnButtonClick only opens the developer window.
 */
using UnityEngine;
using LitJson;

public class DeveloperButton : MonoBehaviour {

	const string DEVELOPER_SETTINGS_KEY = "DeveloperSettings";

	public GameObject developerWindow;

	void Awake() {
		if ( PlayerPrefs.HasKey(DEVELOPER_SETTINGS_KEY) ) {
			// Any failure to read or map the stored JSON is caught and logged rather than stopping
			// Awake.
			try {
				string json = PlayerPrefs.GetString(DEVELOPER_SETTINGS_KEY);
				DeveloperSettings settings = JsonMapper.ToObject<DeveloperSettings>(json);
				// Flags are stored as ints; only 1 reads as true, and any other value reads as
				// false.
				ChipsSettings.diagonalMatching = settings.dm == 1;
				ChipsSettings.blueChipsEnabled = settings.bc == 1;
				ChipsSettings.greenChipsEnabled = settings.gc == 1;
				ChipsSettings.purpleChipsEnabled = settings.pc == 1;
				ChipsSettings.redChipsEnabled = settings.rc == 1;
				ChipsSettings.yellowChipsEnabled = settings.yc == 1;
				ChipsSettings.redLightningChipsEnabled = settings.lc == 1;


				Game.bonusCount1 = settings.b1;
				Game.bonusCount2 = settings.b2;
				Game.bonusCount3 = settings.b3;
			} catch( System.Exception ) {
				Debug.Log("Error read developer settings from local storage");
			}
			
		}
	}
	
	/// <summary>
	/// LitJson matches JSON keys to these field names, so renaming a field stops older saved
	/// strings from filling it.
	/// </summary>
	class DeveloperSettings {
		public int dm;
		public int bc;
		public int gc;
		public int pc;
		public int rc;
		public int yc;
		public int lc;
		
		public int b1;
		public int b2;
		public int b3;
	}


	public static void SaveSettings() {
		DeveloperSettings settings = new DeveloperSettings ();
				
		settings.dm = ChipsSettings.diagonalMatching ? 1 : 0;
		settings.bc = ChipsSettings.blueChipsEnabled ? 1 : 0;
		settings.gc = ChipsSettings.greenChipsEnabled ? 1 : 0;
		settings.pc = ChipsSettings.purpleChipsEnabled ? 1 : 0;
		settings.rc = ChipsSettings.redChipsEnabled ? 1 : 0;
		settings.yc = ChipsSettings.yellowChipsEnabled ? 1 : 0;
		settings.lc = ChipsSettings.redLightningChipsEnabled ? 1 : 0;
		
		settings.b1 = Game.bonusCount1;
		settings.b2 = Game.bonusCount2;
		settings.b3 = Game.bonusCount3;

		string json = JsonMapper.ToJson (settings);

		PlayerPrefs.SetString(DEVELOPER_SETTINGS_KEY, json);
	}

	public void OnButtonClick() {
		developerWindow.SetActive(true);
	}
}
