/*
 * Shows the player's maximum sea distance once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipYardDistanceIndicator: MonoBehaviour
{
    public Text label;

    private void Start()
    {
        label.text = Profile.instance.maxSeaDistance.ToString();
    }
}
