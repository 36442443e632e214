/*
 * Connects the battle screen's exit and pause buttons to the game, the time scale and the animated
 * background. Pausing closes the background, sets Time.timeScale to 0 and pushes a PauseFade
 * window. When that fade starts hiding, the background reopens. When it has hidden, the pause
 * handler runs again and toggles back to unpaused.
 */
using UnityEngine;
using taltalia.field;

public class GameUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last GameUI to wake is the one stored here.
    /// </summary>
    public static GameUI instance;

    public Game game;

    public GameUIBackground background;

    public PlayerControls playerControls1;

    public PlayerControls playerControls2;

    bool isExited;

    public bool isPaused;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        playerControls1.player = game.players[0];
        playerControls2.player = game.players[1];
    }

    public void OnExitButtonClick()
    {
        if (game.finished)
            return;

        if (isExited)
            return;

        // Exit runs only once, and time is frozen before the surrender call.
        isExited = true;

        isPaused = true;
        Time.timeScale = isPaused ? 0 : 1;

        Game.instance.surrender();
    }

    public void OnPauseButtonClick()
    {
        if (game.finished)
            return;

        if (isExited)
            return;

        isPaused = !isPaused;

        if (isPaused)
        {
            background.Close();
        }

        Time.timeScale = isPaused ? 0 : 1;

        if (isPaused)
        {
            Window window = App.instance.windowManager.PushWindow("PauseFade", WindowLayer.Top);
            PauseFade pauseFade = window.Object.GetComponent<PauseFade>();
            pauseFade.OnStartHide += OnPauseFadeStartHide;
            pauseFade.OnHide += OnPauseFadeHide;
        }
    }

    void OnPauseFadeStartHide()
    {
        background.Open();
    }

    void OnPauseFadeHide()
    {
        OnPauseButtonClick();
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus && !isPaused && !Tutorial.inProgress)
        {
        }
    }
}
