/*
 * Plays the pause-in or pause-out sound and closes or opens both side panels together. GameUI
 * calls Close on pause and Open as the pause fade hides.
 */
using UnityEngine;

public class GameUIBackground : MonoBehaviour
{
    public GameUIBackgroundSide leftSide;

    public GameUIBackgroundSide rightSide;

    public void Close()
    {
        SoundManager.instance.playEffect(SoundID.battlePauseIn);
        
        leftSide.Close();
        rightSide.Close();
    }

    public void Open()
    {
        SoundManager.instance.playEffect(SoundID.battlePauseOut);
        
        leftSide.Open();
        rightSide.Open();
    }
}
