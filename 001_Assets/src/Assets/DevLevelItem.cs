/*
 * One row of the developer level list, whose properties read and write their labels directly. Play
 * turns the row's id into a level number and launches a local game of the zombie or PvE type
 * chosen on the parent DeveloperWindow.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevLevelItem : MonoBehaviour
{
	[SerializeField]
	private DeveloperMenuPanel _developermenu;

	public string id {
		get{ return IdLabel.text; }
		set{ IdLabel.text = value; }
	}

	public string index {
		get{ return IndexLabel.text; }
		set{ IndexLabel.text = value; }
	}

	public string description {
		get{ return DescLabel.text; }
		set{ DescLabel.text = value; }
	}

	[SerializeField]
	private Text IdLabel;
	[SerializeField]
	private Text IndexLabel;
	[SerializeField]
	private Text DescLabel;

	public void OnSelectCurrentLevel ()
	{
		Play ();
	}


	public void Play ()
	{
		// Keeps only the digit characters, so an id such as "L12a" becomes 12. An id with no
		// digits fails to parse and only logs an error.
		string digitsId = new string (System.Array.FindAll (id.ToCharArray (), n => char.IsDigit (n)));
		int levelId;
		if (int.TryParse (digitsId, out levelId)) {
			SoundManager.instance.stopCurrentMusic ();

			DeveloperWindow window = GetComponentInParent<DeveloperWindow> ();
					
			if (window.isZombieMod)
				Profile.instance.GameType = BattlefieldType.Zombie;
			else
				Profile.instance.GameType = BattlefieldType.Pve;
			
			Profile.instance.CurrentLevelId = levelId;
			Debug.Log ("episode - " + Profile.instance.Episode + "level id - " + levelId);
			
			GameLauncher.startLocalGame (GameMode.SimpleGame);
		} else
			Debug.LogError ("wrong id");
	}
}
