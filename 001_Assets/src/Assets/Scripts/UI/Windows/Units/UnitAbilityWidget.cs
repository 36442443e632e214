/*
 * Opens an ability description panel when the pointer stays down for
 * InfoPanelsManager.descriptionHoldTime. The ability comes from the parent upgrade window's
 * unitAbilityID.
 */
using UnityEngine;

public class UnitAbilityWidget : MonoBehaviour
{
    [SerializeField]
    UpgradeWindowContent WindowParent;

    private bool pressed;
    private bool hold;
    private float pressTime;

	void Start () 
	{
        
	}

    public void OnPointerDown()
    {
        pressTime = Time.time;
        pressed = true;
        hold = false;
    }

    public void OnPointerUp()
    {
        pressed = false;
    }
    void Update()
    {
        // hold limits the panel to one opening per press. OnPointerDown clears it, so the next
        // press can open another panel.
        if (pressed && !hold)
        {
            float time = Time.time;
            if ((time - pressTime) >= InfoPanelsManager.descriptionHoldTime)
            {
                hold = true;
                InfoPanel infoPanel = InfoPanelsManager.instance.ShowInfoPanel("DescriptionPanel", this.transform, false, true);
                DescriptionPanel desccriptionPanel = infoPanel.GetComponent<DescriptionPanel>();

                desccriptionPanel.title.text = ItemText.getUnitAbilityName(WindowParent.unitAbilityID);
                desccriptionPanel.description.text = ItemText.getUnitAbilityDescription(WindowParent.unitAbilityID);
            }
        }
    }
}
