/*
 * Shows one player's blue, green and purple stone counts as text. Assigning player subscribes to
 * stone count changes and fills the labels immediately, so they are correct before the first
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class StonesIndicator : MonoBehaviour
{
    public Text blueLabel;

    public Text greenLabel;

    public Text purpleLabel;

    private Player mPlayer;

    public Player player
    {
        get { return this.mPlayer; }

        set
        {
            this.mPlayer = value;

            player.OnStonesCountChange += OnPlayerStonesCountChange;
            OnPlayerStonesCountChange();
        }
    }

    void Awake()
    {
    }

    void OnPlayerStonesCountChange(Player p = null)
    {
        blueLabel.text = "" + player.blueCount;
        greenLabel.text = "" + player.greenCount;
        purpleLabel.text = "" + player.purpleCount;
    }
}
