using UnityEngine;
using UnityEngine.UI;

public class PlayerControls : MonoBehaviour
{
    public CanvasGroup canvasGroup;

    public MoveTimeIndicator moveTimeIndicator;

    public StonesIndicator stonesIndicator;

    public Text warriorCounter;

    public WarriorButton warriorButton0;

    public GameObject selection;

    public GameObject shadow;

    GameObject[] _warriorButtons;

    Player mPlayer;

    public Player player
    {
        get { return this.mPlayer; }
        // Setting the player wires both indicators, builds one button per unit profile, subscribes
        // to the turn and counter events, then shows selection or shadow depending on whether this
        // player currently moves.
        set
        {
            this.mPlayer = value;
            this.moveTimeIndicator.player = this.mPlayer;
            this.stonesIndicator.player = this.mPlayer;

            initButtons();

            this.mPlayer.OnStartMove += OnPlayerStartMove;
            this.mPlayer.OnEndMove += OnPlayerEndMove;
            this.mPlayer.OnWarriorCounterChange += UpdateWarriorCounter;

            if (this.mPlayer.game.currentPlayer == this.mPlayer)
            {
                OnPlayerStartMove();
            }
            else
            {
                OnPlayerEndMove();
            }
        }
    }

    private void initButtons()
    {
        BaseUnitProfile[] unitProfiles = mPlayer.race.unitProfiles;
        // One slot per unit profile; slot 0 is the scene template button itself, and the other
        // slots hold clones of it.
        _warriorButtons = new GameObject[unitProfiles.Length];
        for (int i = 0; i < unitProfiles.Length; i++)
        {
            WarriorButton button = getButton(i);
            button.init(mPlayer, unitProfiles[i]);
        }

        // Starts the counter at zero, e.g. "0 / 10" when the unit limit is 10.
        UpdateWarriorCounter(0);
    }

    private WarriorButton getButton(int index)
    {
        // The first profile reuses the existing template instead of cloning, so N profiles give N
        // - 1 new objects.
        if (index == 0)
        {
            _warriorButtons[0] = warriorButton0.gameObject;
            return warriorButton0;
        }

        GameObject clone = Instantiate(warriorButton0.gameObject);
        clone.name = "WarriorButton" + index;
        // Passing false keeps the clone's local layout values, so it lands as a sibling of the
        // template under the same parent.
        clone.transform.SetParent(warriorButton0.transform.parent, false);
        _warriorButtons[index] = clone;

        return clone.GetComponent<WarriorButton>();
    }

    public GameObject[] getWarriorButtons()
    {
        return _warriorButtons;
    }

    /// <summary>
    /// The default argument lets the setter call this directly without a player.
    /// </summary>
    void OnPlayerStartMove(Player p = null)
    {
        selection.SetActive(true);
        shadow.SetActive(false);
    }

    void OnPlayerEndMove(Player p = null) 
    {
        selection.SetActive(false);
        shadow.SetActive(true);
    }

    public void UpdateWarriorCounter(int warriorCount)
    {
        warriorCounter.text = warriorCount + " / " + Info.GetUnitsModeLimit();
    }

    public void SwapUnitIconsHorizontaly()
    {
        // Collects every button under the shared parent, so it includes clones; inactive ones are
        // skipped by GetComponentsInChildren's default.
        WarriorButton[] buttons = warriorButton0.transform.parent.GetComponentsInChildren<WarriorButton>();
        foreach (WarriorButton button in buttons)
        {
            RectTransform unitIconRt = button.enabledIcon.transform as RectTransform;
            Vector3 anchoredPosition3d = unitIconRt.localPosition;
            Vector3 scale = unitIconRt.localScale;
            // Negating x scale mirrors the icon around its pivot, and adding its width shifts it
            // right to offset the flip.
            scale.x *= -1;
            anchoredPosition3d.x += RectTransformUtils.GetWidth(unitIconRt);

            unitIconRt.localPosition = anchoredPosition3d;
            unitIconRt.localScale = scale;
        }
    }
}
