/*
 * Tracks the current move's time on a Slider for one player. Assigning player subscribes to its
 * move events and syncs the slider at once. The slider is active while this player moves and held
 * at 1 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveTimeIndicator : MonoBehaviour
{
    private Player mPlayer;

    public Player player
    {
        get { return this.mPlayer; }
        set
        {
            this.mPlayer = value;
            this.mPlayer.OnStartMove += OnPlayerStartMove;
            this.mPlayer.OnLockMove += OnPlayerLockMove;
            this.mPlayer.OnEndMove += OnPlayerEndMove;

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

    Slider slider;

	bool isActive;

    void Awake()
    {
        slider = GetComponent<Slider>();
    }

    void Update()
    {
        if (!isActive)
			return;
		
        // With maxValue 1, moveTime 3 and moveDuration 12, the slider shows 0.75.
        slider.value = slider.maxValue - this.mPlayer.game.moveTime / this.mPlayer.game.moveDuration;
    }

    void OnPlayerStartMove(Player p = null)
    {
		isActive = true;
        slider.value = 0;
    }

    void OnPlayerLockMove(Player p = null)
    {
		isActive = false;
        slider.value = 1;
    }

    void OnPlayerEndMove(Player p = null)
    {
		isActive = false;
		slider.value = 1;
	}
}
