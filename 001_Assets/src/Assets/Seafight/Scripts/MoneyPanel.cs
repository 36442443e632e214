/*
 * Shows the treasure counter. Each fixed step compares the ship's treasure with the last seen
 * count. On a change it plays a fall-out animation at the treasure's position, shows the frame
 * container and schedules it to hide after 3 seconds. The label is updated only once the fall-in
 * animation completes, so the number changes when the animation lands.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoubloonsPanel : MonoBehaviour
{
    public ShipUI ui;
    public RamkiController ramkaContainer;
    public Text valueLabel;
    public GameObject fallOutAnimationObject;
    public GameObject fallInAnimationObject;
    public DoubloonsPanelAnimation fallOutAnimation;
    public DoubloonsPanelAnimation fallInAnimation;

    /// <summary>
    /// Last treasure count seen; the label lags behind it until the fall-in animation ends.
    /// </summary>
    private int oldCount = 0;

    void Start()
    {
        fallOutAnimation.OnFallOutComplete += new DoubloonsPanelAnimationEventHandler(OnFallOutComplete);
        fallInAnimation.OnFallInComplete += new DoubloonsPanelAnimationEventHandler(OnFallInComplete);
        fallOutAnimationObject.SetActive(false);
        fallInAnimationObject.SetActive(false);
    }

    void OnFallOutComplete()
    {
        fallOutAnimationObject.SetActive(false);
        // Chains the two animations: the end of the fall-out starts the fall-in.
        fallInAnimationObject.SetActive(true);
    }

    void OnFallInComplete()
    {
        fallInAnimationObject.SetActive(false);
        valueLabel.text = oldCount.ToString();
    }

    void FixedUpdate()
    {
        if (ui.ship != null)
        {
            int shipCount = ui.ship.treasure;
            if (oldCount != shipCount)
            {
                fallOutAnimationObject.SetActive(true);
                fallOutAnimationObject.transform.position = ui.ship.treasurePos;
                oldCount = shipCount;


                ramkaContainer.Show();
                // Cancelling first restarts the 3-second timer, so repeated pickups keep the panel
                // open until 3 seconds after the last one.
                CancelInvoke("HidePanel");
                Invoke("HidePanel", 3);
            }
        }
    }

    void HidePanel()
    {
        ramkaContainer.Hide();
    }
}
