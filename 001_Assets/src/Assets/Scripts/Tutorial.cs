using taltalia.enums;
using UnityEngine;

// The first-game tutorial: its state, and the fade and button its anchors show over the screen.
public class Tutorial : MonoBehaviour
{
	private const string CHAPTER_KEY = "TutorialChapter";

	public static Tutorial instance;
	public static bool inProgress;
	public static bool skipMode;
	public static bool gameSkipped;

	public GameObject button;
	public GameObject fade;
	public Transform container;
	public int currentChapterId;

	private void Awake()
	{
		instance = this;
		currentChapterId = PlayerPrefs.GetInt(CHAPTER_KEY, -1);
		inProgress = currentChapterId >= 0;
		HideFade();
		button.SetActive(false);
	}

	private void OnDestroy()
	{
		if (instance == this) instance = null;
	}

	// while a step holds the screen, the game stays paused
	public static bool isPauseEnabled()
	{
		return inProgress && instance != null && instance.fade.activeSelf;
	}

	public static ChipKind[] getChipsPreset()
	{
		return inProgress ? TutorialFieldPreset.chipSequencePreset : null;
	}

	public static TutorialEnemyInfo getEnemiesPreset()
	{
		if (!inProgress || instance == null || Info.tutorialEnemies == null) return null;
		foreach (TutorialEnemyInfo enemy in Info.tutorialEnemies)
		{
			if (enemy.id == instance.currentChapterId) return enemy;
		}
		return null;
	}

	public void ShowFade()
	{
		fade.SetActive(true);
	}

	public void HideFade()
	{
		fade.SetActive(false);
	}

	// the next step is done: go on to the next chapter
	public void NextChapter()
	{
		currentChapterId++;
		PlayerPrefs.SetInt(CHAPTER_KEY, currentChapterId);
	}

	public void Reset()
	{
		currentChapterId = 0;
		PlayerPrefs.SetInt(CHAPTER_KEY, currentChapterId);
		inProgress = true;
		skipMode = false;
		gameSkipped = false;
	}

	// the anchors still shown do their action themselves, and no chapter follows
	public void SkipAll()
	{
		PlayerPrefs.SetInt(CHAPTER_KEY, -1);
		skipMode = true;
		inProgress = false;
		HideFade();
		button.SetActive(false);
	}
}
