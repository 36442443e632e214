/*
 * Shipyard shop window. On Start it starts four looping ambient sounds and sets the sound
 * location; on destroy it stops them. It rescales the zmeika transform whenever the screen scale
 * factor changes. Its buttons return to the City window, open the teeth window, or start the ship
 * game.
 */
using Holoville.HOTween;

using UnityEngine;

public class ShipYard : MonoBehaviour
{
    [SerializeField] private Transform zmeika;

    private void Start()
    {
		SoundManager.instance.playEffectLoop(SoundID.shipyardWaves);
		SoundManager.instance.playEffectLoop(SoundID.shipyardBirds);
		SoundManager.instance.playEffectLoop(SoundID.shipyardMast);
		SoundManager.instance.playEffectLoop(SoundID.shipyardFishes);
		SoundManager.instance.setLocation("shipyard");
        RescaleTracer.instance.OnScaleFactorChange += OnScaleFactorChange;
    }

    private void OnScaleFactorChange()
    {
        // x and y become 1 plus 1000 times the width factor while z stays 1; for example, a factor
        // of 0.0005 gives (1.5, 1.5, 1).
        zmeika.localScale = Vector3.one + (Vector3) (Vector2.one*RescaleTracer.instance.scaleFactorByWidth*1000f);
    }

    private void OnDestroy()
    {
        StopSound();
        RescaleTracer.instance.OnScaleFactorChange -= OnScaleFactorChange;
    }

    private void StopSound()
    {
		SoundManager.instance.stopEffectLoop(SoundID.shipyardWaves);
		SoundManager.instance.stopEffectLoop(SoundID.shipyardBirds);
		SoundManager.instance.stopEffectLoop(SoundID.shipyardMast);
		SoundManager.instance.stopEffectLoop(SoundID.shipyardFishes);
    }


    public void ExitToCity()
    {
        App.instance.windowManager.ShowFadePopAndPushWindow(gameObject.name, gameObject, "City", string.Empty);
    }

    public void OnAddTeethButtonClick()
    {
        // Does nothing while an info panel is open.
        if (InfoPanelsManager.instance.IsInfoPanel)
        {
            return;
        }
        App.instance.windowManager.PushWindow("TeethWindow", WindowLayer.Top);
    }

    public void StartShipGame()
    {
        // Spends one ticket only when one is available, then launches the game.
        if (Profile.instance.seaTickets > 0)
        {
			SoundManager.instance.playEffect(SoundID.shipyardPlay);
			Profile.instance.seaTickets--;
            Profile.instance.Episode = 12;
            GameLauncher.startLocalGame(GameMode.ShipGame);
        }
    }
}
