/*
 * Shows the profile's sea ticket count in a label. The label is refreshed at start and on each
 * profile resource change of kind SeaTickets, and the handler is detached on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipYardTicketsIndicator : MonoBehaviour
{
    public Text label;

    // Use this for initialization
    void Start()
    {
        Profile.instance.OnResourcesChange += OnProfileResourcesChange;

        UpdateComponents();
    }

    void OnDestroy()
    {
        Profile.instance.OnResourcesChange -= OnProfileResourcesChange;
    }

    private void OnProfileResourcesChange(Profile profile, ResourceKind kind, int delta)
    {
        if (kind == ResourceKind.SeaTickets)
        {
            UpdateComponents();
        }
    }

    private void UpdateComponents()
    {
        label.text = Profile.instance.seaTickets.ToString();
    }
}
