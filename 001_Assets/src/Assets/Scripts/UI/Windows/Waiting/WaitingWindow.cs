/*
 * Shows the player's and the enemy's level, win rate, power and icon side by side. Start plays the
 * Show animations and hides ScreenNavigation until PopWindow restores it. It also advances the
 * counter once a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitingWindow : MonoBehaviour 
{	
	public Animator[] animators;
    public Animator playerInfoAnimation;

    public Image leftIcon;
    public Text leftLevel;
    public Text leftWinRate;
    public Text leftPower;

    public Image rightIcon;
    public Text rightLevel;
    public Text rightWinRate;
    public Text rightPower;

    public WaitingCounter counter;

    private int avatarsCount = 4;

    void Start()
    {
        foreach (Animator anim in animators)
        {
            anim.SetBool("Show", true);
        }
        ScreenNavigation.Hide();
        Invoke("Tick", 1f);
    }

    public void SetPlayerParams(long userId, int level, long power, int winRate)
    {
        leftLevel.text = level + "";
        leftPower.text = GetShortPower(power) + "";
        leftWinRate.text = winRate + "%";
        showIconForUser(userId, leftIcon);        
    }

    public void SetEnemyParams(long userId, int level, long power, int winRate)
    {
        rightLevel.text = level + "";
        rightPower.text = GetShortPower(power) + "";
        rightWinRate.text = winRate + "%";
        showIconForUser(userId, rightIcon);
        
    }

    /// <summary>
    /// Takes the fourth root and truncates toward zero: power 100 gives 3, and 20000 gives 11.
    /// </summary>
    int GetShortPower(long power)
    {
        return (int)System.Math.Pow((double)power, 0.25);
    }

    private void showIconForUser(long userId, Image icon)
    {
        // A random avatar from 1 to avatarsCount is set first, since Random.Range excludes its
        // upper int bound. Then the icon and the id as text are passed to UserpicHelper.
        icon.sprite = SpriteLoader.instance.getSprite(SpriteType.arenaAvatars, UnityEngine.Random.Range(1, avatarsCount + 1));
        UserpicHelper.showPlayerPicture(icon, userId.ToString(), null);
    }

    public void showPlayersInfo()
    {
        playerInfoAnimation.SetBool("Show", true);
    }

    public void PopWindow()
    {
        ScreenNavigation.Show();
        WindowManager.PopWindow(gameObject, "PopTypeClose");
    }

    void Tick()
    {
        // Counts from 0 to 25 and wraps to 0, one step per second. Tick reschedules itself by name
        // each time it runs.
        if (counter.value == 25)
        {
            counter.value = 0;
        }
        else
        { 
            counter.value ++;
        }

        Invoke("Tick", 1f);
    }

}
