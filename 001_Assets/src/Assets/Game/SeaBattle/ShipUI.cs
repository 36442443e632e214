/*
 * Drives the sea-battle HUD. It shows the ship's distance and each booster's count and shop
 * marker, toggles pause, and turns a booster button press into either a use or a buy panel.
 * Booster state lives on SeaBoostProfile objects from Profile.instance. This component keeps one
 * timer coroutine per booster id, which counts timeRemain down and clears busy at the end, and
 * passes each use on to Ship.activateBooster. setShip must run before the first FixedUpdate,
 * because distance is read from the ship every physics step. Profile and arrow events are
 * subscribed in Start and released in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ShipUI : MonoBehaviour {

    public Game game;

    //--TOP UI STUFF--
    public GameUIBackground background;

    public Text distanceText;
    public Text treasureText;

    public Button dragonHeadButton;
    public GameObject dragonHeadShop;
    public Text dragonHeadCount;

    public Button freezingButton;
    public GameObject freezingShop;
    public Text freezingCount;

    public Button invulnerabilityButton;
    public GameObject invulnerabilityShop;
    public Text invulnerabilityCount;

    public Transform boostOriginalParentTransform;
    public Transform shopFadeTransform;

    private Ship _ship;

    /// <summary>
    /// Keyed by booster id. An entry exists only while that booster's timer coroutine is running,
    /// and releaseBooster removes its own entry when it finishes.
    /// </summary>
    private Dictionary<int, IEnumerator> boosterTracerRoutines = new Dictionary<int, IEnumerator>();

    private InfoPanel boostInfoPanel;

    public bool isPaused;

    /// <summary>
    /// The -1 sentinel makes the first FixedUpdate always write the distance text, because the
    /// truncated ship distance is never negative.
    /// </summary>
    int _prevDistance = -1;
    int _prevDoublons = -1;

    public Ship ship
    {
        get { return _ship; }
    }

    void Start()
    {
        // Clears every busy flag so that no booster counts as running when the battle starts.
        foreach (SeaBoostProfile boost in Profile.instance.seaBoosts)
        {
            boost.busy = false;
        }

        UpdateBoostButtons();

        Profile.instance.OnSeaBoostChange += OnSeaBoostChange;
        Arrow.ArrowWillDestroy += OnArrowWillDestroy;
    }

    void OnDestroy()
    {
        Profile.instance.OnSeaBoostChange -= OnSeaBoostChange;
        Arrow.ArrowWillDestroy -= OnArrowWillDestroy;
    }

    void FixedUpdate()
    {

        // Truncating to int means the label is rewritten only when the whole part changes. For
        // example, 3.2 to 3.9 keeps showing "3".
        int distanceBuf = (int)_ship.distance;
        if (_prevDistance != distanceBuf)
        {
            _prevDistance = distanceBuf;
            distanceText.text = distanceBuf.ToString();
        }
    }

    public void setShip(Ship ship)
    {
        _ship = ship;
    }

    void OnSeaBoostChange(Profile profile)
    {
        UpdateBoostButtons();
    }

    void UpdateBoostButtons()
    {
        updateBoosterButton(dragonHeadButton, dragonHeadCount, (int)BoosterType.DragonHead);
        updateBoosterButton(freezingButton, freezingCount, (int)BoosterType.Freezing);
        updateBoosterButton(invulnerabilityButton, invulnerabilityCount, (int)BoosterType.Shield);
    }

    private void updateBoosterButton(Button button, Text text, int boosterId)
    {
        SeaBoostProfile boost = Profile.instance.GetSeaBoostById(boosterId);
        text.text = boost.count.ToString();
        // Refreshes the shop marker from the same count, so the marker appears once the count
        // reaches zero.
        updateShopButtonForBooster(boost);
    }

    public void OnPauseButtonClick()
    {
        // Once the game has finished, the button is ignored in both directions.
        if (game.finished)
        {
            return;
        }

        // Unpausing does not go through the button. When the PauseFade window hides,
        // OnPauseFadeHide calls this method again, which flips isPaused back to false.
        isPaused = !isPaused;

        if (isPaused)
        {
            background.Close();
        }

        // A time scale of 0 freezes FixedUpdate and makes Time.deltaTime zero, so the booster
        // timer coroutines keep yielding but stop counting down while paused.
        Time.timeScale = isPaused ? 0 : 1;

        if (isPaused) {
            Window window = App.instance.windowManager.PushWindow("PauseFade", WindowLayer.Top);
            PauseFade fade = window.Object.GetComponent<PauseFade>();
            // Handlers are attached to the fade window created for this pause. Its start-hide
            // reopens the background and its hide triggers the unpause.
            fade.OnStartHide += OnPauseFadeStartHide;
            fade.OnHide += OnPauseFadeHide;
        }
    }

    void OnPauseFadeStartHide() {
        background.Open();
    }

    void OnPauseFadeHide() {
        OnPauseButtonClick();
    }

    public void OnBackButtonClick()
    {
        Game.instance.shipBattleField.GameOver();
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus && !isPaused)
        {
        }
    }

    public void onBoosterButtonPressed(int boosterId)
    {
        SeaBoostProfile boost = Profile.instance.GetSeaBoostById(boosterId);

        // Counts of one or more consume a booster. Otherwise the buy panel opens, anchored at that
        // booster's button.
        if (boost.count > 0) {
            applyBooster(boost);
        } else {
            ShowBuyPanelForBooster(boost);
        }
    }

    public void applyBooster(SeaBoostProfile boost)
    {
        // The count is decremented with no floor here, so callers rely on the count > 0 check in
        // onBoosterButtonPressed.
        boost.count--;

        int boostId = boost.info.id;

        // If a timer for this id is still running, it is replaced by one that starts from the
        // extended time. For example, with duration 10 and 4 s left, timeRemain becomes 14 and the
        // new coroutine counts down from 14.
        if (boosterTracerRoutines.ContainsKey(boostId))
        {
            //new booster usage during action of previosly activated booster
            StopCoroutine(boosterTracerRoutines[boostId]);
            boosterTracerRoutines.Remove(boostId);

            //boost box time will exceed the boost's own time
            boost.timeRemain += boost.info.duration;

            boosterTracerRoutines.Add(boostId, releaseBooster(boost));
            StartCoroutine(boosterTracerRoutines[boostId]);
        }
        else
        {
            //new booster usage
            boost.busy = true;

            // A booster with no positive duration gets no timer, so its busy flag stays set until
            // something else clears it, such as OnArrowWillDestroy for the dragon head.
            if (boost.info.duration > 0)
            {
                boosterTracerRoutines.Add(boostId, releaseBooster(boost));
                StartCoroutine(boosterTracerRoutines[boostId]);
            }
        }

        // Must come after the extension above, because the ship reads boost.timeRemain as the
        // shield or freeze duration.
        _ship.activateBooster(boost);
    }

    public void ShowBuyPanelForBooster(SeaBoostProfile boost) {
        Transform position = null;

        // Chooses the anchor button by kind. An unsupported kind only logs an error and opens no
        // panel.
        switch(boost.kind) {
            case SeaBoostKind.DragonHead:
                position = dragonHeadButton.gameObject.transform;
            break;

            case SeaBoostKind.Freezing:
                position = freezingButton.gameObject.transform;
            break;

            case SeaBoostKind.Invulnerability:
                position = invulnerabilityButton.gameObject.transform;
            break;

            default:
                Debug.LogError("Not supported shop for boost kind: " + boost.kind);
            break;
        }

        if (position != null) {
            boostInfoPanel = InfoPanelsManager.instance.ShowInfoPanel("SeaBoostPanel", position, false, true);
            // The buy button's product id is built from the kind's name with the "buyBoost_"
            // prefix.
            boostInfoPanel.gameObject.GetComponentInChildren<BuyButton>().setProductId("buyBoost_" + boost.kind);

            SeaBoostInfoPanel buyBoostInfoPanel = boostInfoPanel.gameObject.GetComponent<SeaBoostInfoPanel>();
            buyBoostInfoPanel.UpdateForBoost(boost);
            buyBoostInfoPanel.OnPanelHide += InfoPanelHide;

            //fade button
            shopFadeTransform.gameObject.SetActive(true);
            // Moving the button under the fade layer keeps it drawn above the fade while the panel
            // is open. InfoPanelHide puts it back.
            position.SetParent(shopFadeTransform);
        }
    }

    private void InfoPanelHide()
    {
        boostInfoPanel = null;
        // Restores all three buttons, whichever one was moved, and hides the fade.
        SetBoostButtonsToOriginalParent();
    }

    private void SetBoostButtonsToOriginalParent()
    {
        freezingButton.gameObject.transform.SetParent(boostOriginalParentTransform);
        invulnerabilityButton.gameObject.transform.SetParent(boostOriginalParentTransform);
        dragonHeadButton.gameObject.transform.SetParent(boostOriginalParentTransform);
        shopFadeTransform.gameObject.SetActive(false);
    }

    public void CloseInfoPanel()
    {
        if (boostInfoPanel != null)
        {
            boostInfoPanel.Close();
        }
    }

    private IEnumerator releaseBooster(SeaBoostProfile boost)
    {
        // The loop yields before each update, so timeRemain trails time by one frame. For example,
        // starting at 2 with 0.5 s frames, it writes 2, 1.5, 1 and 0.5, then exits with timeRemain
        // left at 0.5, and a later extension adds to that value.
        float time = boost.timeRemain;

        while (time > 0)
        {
            yield return null;
           
            boost.timeRemain = time;
            time -= Time.deltaTime;
        }

        boost.busy = false;
        boosterTracerRoutines.Remove(boost.info.id);
    }

    void OnArrowWillDestroy(Arrow arrow)
    {
        // A dragon arrow being destroyed ends the dragon head use, since that booster may have no
        // timer to clear its busy flag.
        if (arrow.isDragonArrow())
        {
            //turn off the busy flag
            SeaBoostProfile boost = Profile.instance.GetSeaBoostById((int)BoosterType.DragonHead);
            boost.busy = false;
        }
    }

    public void updateShopButtonForBooster(SeaBoostProfile boost)
    {
        switch(boost.kind)
        {
            case SeaBoostKind.DragonHead:
                // The shop marker is shown whenever the count is below 1.
                dragonHeadShop.SetActive(boost.count < 1);
            break;

            case SeaBoostKind.Freezing:
                freezingShop.SetActive(boost.count < 1);
            break;

            case SeaBoostKind.Invulnerability:
                invulnerabilityShop.SetActive(boost.count < 1);
            break;

            default:
                Debug.LogError("Not supported Sea Boost Kind shop: " + boost.kind);
            break;
        }
    }
}
