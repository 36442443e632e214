/*
 * Turns a press on a sea unit icon into a long press. If the pointer stays down for the manager's
 * hold time, an info panel opens under the container showing this icon's unit. The hold flag stops
 * it opening again during the same press.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeaUnitIcon : MonoBehaviour {

    public Transform container;

    public Image icon;

    [HideInInspector]
    public SeaUnitInfo seaUnit;

    bool pressed;
    bool hold;
    float pressTime;

	void Start () {
	    
	}

    public void OnPointerDown()
    {
        pressTime = Time.time;
        pressed = true;
        hold = false;
    }

    public void OnPointerUp()
    {
        if (pressed && !hold)
        {
        }

        pressed = false;
    }


    void Update()
    {
        if (pressed && !hold)
        {
            // This holds the current time, which is compared against the time the press began.
            float deltaTime = Time.time;

            if (deltaTime - pressTime >= InfoPanelsManager.descriptionHoldTime)
            {
                hold = true;

                InfoPanel infoPanel = InfoPanelsManager.instance.ShowInfoPanel("SeaUnitInfoPanel", container, false, true);
                SeaUnitInfoPanel panel = infoPanel.GetComponent<SeaUnitInfoPanel>();
                panel.seaUnit = seaUnit;
            }
        }
    }
}
