/*
 * Pushes the "ArenaScreen" window onto the interface layer at Start. OnGsadUI lays out 84 by 60
 * immediate-mode buttons, Retry at one third and Exit at two thirds of screen height; Retry
 * restores Time.timeScale to 1 before reloading the "Game" scene.
 */
using UnityEngine;
using Holoville.HOTween;

public class Menu : MonoBehaviour
{
    public Menu()
    {

    }
    private void Start()
    {
        App.instance.windowManager.PushWindow("ArenaScreen", WindowLayer.Interface);
    }
    void OnGsadUI()
    {
        Rect rect = new Rect(Screen.width / 2 - 42, 1 * Screen.height / 3 - 30, 84, 60);
        Rect rectExit = new Rect(Screen.width / 2 - 42, 2 * Screen.height / 3 - 30, 84, 60);

        if (GUI.Button(rectExit, "Exit!"))
        {
            Application.Quit();
        }
        if (GUI.Button(rect, "Retry!"))
        {
            Time.timeScale = 1;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
        }
    }
}
