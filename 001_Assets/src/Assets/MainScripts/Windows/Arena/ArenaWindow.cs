/*
 * Runs the arena screen. Start hides the city window and screen navigation, plays the opening
 * sound and fills the header stats, then waits on the window animator before initialization shows
 * the canvas elements, builds the enemy list and shows the ticket count. The ticket count is
 * refreshed on every resource change while the window is enabled. Buttons push the stronghold or
 * arena shop windows, or pop this window and bring back the city and navigation. Scroll changes
 * work out the current row of enemies to update the arrows.
 */
using UnityEngine;
using UnityEngine.UI;


public class ArenaWindow : ScrollWindowContentWithArrows
{
  #region Externals
  [SerializeField]
  private Animator WindowAnimator;
  [SerializeField]
  private Animator ChestAnimator;

  [SerializeField]
  private Transform enemyItemsContent;

  [SerializeField]
  private Transform eliteEnemyItemsContent;

  [SerializeField]
  private GameObject prototypeEnemyListItem;

  [SerializeField]
  private GameObject addArenaTicketsButton;
  [SerializeField]
  private Text arenaTicketsCount;

  [SerializeField]
  private GameObject canvasElementsParent;

  [SerializeField]
  private Text TopValue;
  [SerializeField]
  private Text RankValue;
  [SerializeField]
  private Text PowerValue;
  #endregion
  #region Buffer fileds

  /// <summary>
  /// The row width used to turn the item count into a row count.
  /// </summary>
  private const int enemiesInRow = 5;

  #endregion

  private int TestCount = 10;

  public Button ChestRewardButton;

  public event WindowReadyEvent OnWindowReady;

  public void SetHitListMode()
  {
  }
  public void SetOnlineListMode()
  {
  }

  public void OnStrongholdButton()
  {
    App.instance.windowManager.PushScrollWindow("AssaultWindowContent", null);
  }

  public void OnCityButton()
  {
    // Returning to the city undoes the hiding that Start did.
    WindowManager.PopWindow(gameObject, "PopTypeClose");

    ScreenNavigation.enableNavigation(true);
    ScreenNavigation.Show();
    App.instance.windowManager.ShowWindow("City");
  }

  public void OnArenaShopButton()
  {
    App.instance.windowManager.PushScrollWindow("StoreWindowContentWithPages", StoreType.arena);
  }

  public void StartRewardProcedure()
  {
    ChestAnimator.SetTrigger("Play");
    // The chest reward button becomes clickable only after AnimatorHelper's wait on the chest
    // animation completes.
    AnimatorHelper.instance.WaitOn(this,ChestAnimator,()=>
    {
      ChestRewardButton.interactable = true;     
    },1);
  }


#region Arrow status controll
  public void OnScrollValueChange()
  {
    int ItemsCount = (this.TestCount);
    // Ceiling division: 10 items give 9 / 5 + 1 = 2 rows, 5 give 1 and 6 give 2.
    int RowsCount = (ItemsCount - 1) / enemiesInRow + 1;
 
    // ScrollRect's vertical position is 1 at the top, so 1 minus it maps the top to row 1 and the
    // bottom to RowsCount; with 2 rows, position 0.3 gives 1.7, which rounds to row 2.
    int currentRow = (int)Mathf.Round((1 - scroll.verticalNormalizedPosition) * (RowsCount - 1) + 1);

    ChangeArrowsStatus(currentRow, RowsCount);
    HideArrowsIfScrollStops();
  }
#endregion
#region Lifecycle
  private void OnEnable()
  {
    Profile.instance.OnResourcesChange += ResourcesChanged;
  }
  private void OnDisable()
  {
    Profile.instance.OnResourcesChange -= ResourcesChanged;
  }

  // Use this for initialization
  void Start()
  {
    // Runs the base class Start before this window's own setup.
    base.Start();

    App.instance.windowManager.HideWindow("City");
    ScreenNavigation.enableNavigation(false);
    ScreenNavigation.Hide();

    AnimatorHelper.instance.ConsoleDebugEnabled = true;


    // initialization is handed to AnimatorHelper and runs when the wait on WindowAnimator
    // completes.
    AnimatorHelper.instance.WaitOn(this,this.WindowAnimator, initialization,1);
    SoundManager.instance.playEffect(SoundID.arenaOpen);
    
    TopValue.text = string.Format(Strings.instance["Top"], 666);
    RankValue.text = string.Format(Strings.instance["Rank"], 666);
    PowerValue.text = string.Format(Strings.instance["Power"], 666);
  }

  private void initialization()
  {
    //We should activate them after animation
    canvasElementsParent.SetActive(true);

    FillEnemyList();
    FillElitePanel();

    FillArenaTickets();
  }

  private void FillElitePanel()
  {
    Debug.Log("EliteListInit");
  }

  private void FillEnemyList()
  {
    Debug.Log("ListInit");
    // Counting from 1 creates TestCount - 1 copies, which is nine with the value 10.
    for (int i = 1; i < TestCount; i++)
    {
      var obj = Instantiate(prototypeEnemyListItem);
      obj.transform.SetParent(enemyItemsContent);
      // SetParent keeps the world transform by default, so local scale is reset to one after
      // parenting.
      obj.transform.localScale = Vector3.one;
    }

    
  }

  private void FillArenaTickets()
  {
    float ticketCount = Profile.instance.GetResource(ResourceKind.ArenaTickets);
    arenaTicketsCount.text = ticketCount.ToString();
    // The add-tickets button is shown only when the player has no tickets.
    if (ticketCount == 0)
      addArenaTicketsButton.SetActive(true);
    else
      addArenaTicketsButton.SetActive(false);
  }

  /// <summary>
  /// Any resource change refreshes the ticket display; kind and delta are not read.
  /// </summary>
  private void ResourcesChanged(Profile profile, ResourceKind kind, int delta)
  {
    FillArenaTickets();
  }
#endregion
}
