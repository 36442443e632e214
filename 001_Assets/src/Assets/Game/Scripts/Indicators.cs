/*
 * At Start, passes the resource kinds set in the inspector to the linked WindowIndicators for
 * display.
 */
using UnityEngine;

public class Indicators : MonoBehaviour
{

    public ResourceKind[] resourcesToDisplay;

    public WindowIndicators indicators;

    void Start ()
    {
        indicators.init(resourcesToDisplay);
    }

}
