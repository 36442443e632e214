/*
 * A Unity component that shows one achievement banner: its title, a progress text summing the
 * scores of completed puzzles, and which puzzle is selected. Awake resolves the configured
 * achievement ids into profiles. Start subscribes to each puzzle's select and change events, fills
 * in the progress text, and switches to the animated view if the banner is already complete.
 * Selecting a puzzle marks only that one as selected and raises OnSelect. A puzzle change
 * recomputes progress and, once the banner is complete, marks all puzzles completed.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void BannerItemSelectEventHandler(BannerItem banner, PuzzleItem puzzle);

[ExecuteInEditMode]
public class BannerItem : MonoBehaviour
{
  public int BannerId;
  public Text title;
  public Text progress;
  public PuzzleItem[] puzzles;
  public GameObject AnimatedVisualization;
  public GameObject selection;
  public GameObject buttons;

  public int[] bunnerAchievsId;

  public event BannerItemSelectEventHandler OnSelect;

  PuzzleItem _selectedPuzzle;

  [HideInInspector]
  public AchieveProfile[] achieves;

  bool _isComplete = true;
  
  public bool isComplete
  {
    get
    {
      // Recomputed on every read from puzzles, not from achieves; an empty puzzles array reads as
      // complete.
      _isComplete = true;
      foreach(var puzzle in puzzles)
        if (!puzzle.achieve.isComplete)
          _isComplete = false;
      return _isComplete;
    }
    private set
    {

    }
  }
  public PuzzleItem selectedPuzzle
  {
    get
    {
      return _selectedPuzzle;
    }
    set
    {
      _selectedPuzzle = value;
      foreach(var puzzle in puzzles)
      {
        puzzle.selected = puzzle == _selectedPuzzle;
      }
      // Setting null clears every puzzle's selection without raising OnSelect.
      if (_selectedPuzzle != null && OnSelect != null)
      {
        OnSelect(this, _selectedPuzzle);
      }
    }
  }

  void SetRenderOrder(GameObject root)
  {
    var renderers = root.GetComponentsInChildren<Renderer>();
    for (int i = 0; i < renderers.Length; i++)
    {
      // Adds 60 to the current order, so each call raises it again; ActivateVisualisation can run
      // from both Start and OnPuzzleChange.
      renderers[i].sortingOrder += 60;
    }
  }

  void Awake()
  {
    achieves = new AchieveProfile[bunnerAchievsId.Length];
    for (int i = 0; i < bunnerAchievsId.Length; i++)
    {
      achieves[i] = Profile.instance.achievesManager.GetAchieveById(bunnerAchievsId[i]);
    }

  }

  void Start()
  {

    title.text = ItemText.getBannerTitle(BannerId);
    foreach (var puzzle in puzzles)
    {
      puzzle.OnSelect += OnPuzzleSelect;
      puzzle.OnChange += OnPuzzleChange;
    }
    UpdateComponents();

    if (AnimatedVisualization && Profile.instance.achievesManager.IsBannerComplete(BannerId))
    {
      ActivateVisualisation();
    }
  }

  private void ActivateVisualisation()
  {
    for (int i = 0; i < this.transform.childCount; i++)
    {
      GameObject child = this.transform.GetChild(i).gameObject;
      // Keeps only the title, animated view, selection and buttons active; every other direct
      // child is hidden.
      child.SetActive(child == title.gameObject || child == AnimatedVisualization.gameObject || child == selection || child == buttons);
    }
    SetRenderOrder(AnimatedVisualization);
  }

  void OnDestroy()
  {
    achieves = new AchieveProfile[0];
  }

  private void OnPuzzleSelect(PuzzleItem puzzle)
  {
    selectedPuzzle = puzzle;
  }

  private void OnPuzzleChange(PuzzleItem puzzleItem)
  {
    UpdateComponents();

    // Completion is checked by the changed puzzle's banner id, not by BannerId.
    if(Profile.instance.achievesManager.IsBannerComplete(puzzleItem.achieve.info.bannerId))
    {
        foreach (var puzzle in puzzles)
        {
          puzzle.SetCompleted();
        }

        if (AnimatedVisualization)
        {
            ActivateVisualisation();
        }
    }

  }

  private void UpdateComponents()
  {
    float p = 0;
    foreach (var puzzle in puzzles)
    {
      if (puzzle.achieve.isComplete)
      {
        // Only completed puzzles count; for example, completed puzzles scoring 40 and 25 show
        // "65/100".
        p += puzzle.achieve.info.score;
      }
    }

    progress.text = p + "/100";
  }
}
