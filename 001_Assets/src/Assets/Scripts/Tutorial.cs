using System.Collections.Generic;
using taltalia.enums;
using UnityEngine;

// The first-game tutorial: its state, and the fade and button its anchors show over the screen.
public class Tutorial : MonoBehaviour
{
	public const string CHAPTER_KEY = "TutorialChapter";

	// the chapters in their order, each the step of an anchor: the first battle's (the path to match, the warrior button,
	// the pig at its button, the battle unlocked)
	private static readonly System.Type[] chapters = { typeof(TutorialPathAnchor), typeof(TutorialUnitButtonAnchor), typeof(TutorialPigAnchor), typeof(TutorialUnlockAnchor) };

	public static Tutorial instance;
	public static bool inProgress;
	public static bool skipMode;
	public static bool gameSkipped;

	public GameObject button;
	public GameObject fade;
	public Transform container;
	public int currentChapterId;

	private readonly List<TutorialAnchor> anchors = new List<TutorialAnchor>();
	private TutorialAnchor current;

	private void Awake()
	{
		instance = this;
		currentChapterId = PlayerPrefs.GetInt(CHAPTER_KEY, -1);
		inProgress = currentChapterId >= 0;
		skipMode = gameSkipped = false;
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
		return Info.tutorialEnemies.Length > 0 ? Info.tutorialEnemies[0] : null; // the first battle's
	}

	public void ShowFade()
	{
		fade.SetActive(true);
	}

	public void HideFade()
	{
		fade.SetActive(false);
	}

	// an anchor on a screen now shown: it shows its step when its chapter comes
	public void Add(TutorialAnchor anchor)
	{
		anchors.Add(anchor);
		anchor.OnSelect += AnchorSelect;
		ShowChapter();
	}

	public void Remove(TutorialAnchor anchor)
	{
		anchors.Remove(anchor);
		if (current == anchor) current = null;
	}

	private void ShowChapter()
	{
		if (!inProgress || current != null) return;
		current = anchors.Find(anchor => anchor.GetType() == chapters[currentChapterId]);
		if (current == null) return;
		Debug.Log("tutorial chapter " + currentChapterId + ": " + current.GetType().Name);
		current.Show();
	}

	// the current step is done: the next chapter's anchor shows
	private void AnchorSelect(TutorialAnchor anchor)
	{
		if (anchor != current) return;
		current = null;
		anchor.Hide();
		NextChapter();
		ShowChapter();
	}

	// the button over the fade: the current step's action
	public void OnButtonClick()
	{
		if (current != null) current.OnButtonClick();
	}

	// the next step is done: go on to the next chapter, or, after the last one, the game goes on without the tutorial
	public void NextChapter()
	{
		currentChapterId++;
		if (currentChapterId >= chapters.Length) currentChapterId = -1;
		inProgress = currentChapterId >= 0;
		if (!inProgress) Debug.Log("tutorial complete");
		PlayerPrefs.SetInt(CHAPTER_KEY, currentChapterId);
	}

	public void Reset()
	{
		currentChapterId = 0;
		PlayerPrefs.SetInt(CHAPTER_KEY, currentChapterId);
		inProgress = true;
		skipMode = false;
		gameSkipped = false;
		ShowChapter();
	}

	// no chapter follows: the step shown goes, the anchors that see the skip do their action themselves
	public void SkipAll()
	{
		Debug.Log("tutorial skipped");
		PlayerPrefs.SetInt(CHAPTER_KEY, -1);
		skipMode = true;
		inProgress = false;
		if (current != null) current.Hide();
		current = null;
		HideFade();
		button.SetActive(false);
	}
}
