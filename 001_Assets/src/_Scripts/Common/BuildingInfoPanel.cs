/*
 * Shows a building's name, icon and purchase button, and can hand over to a rebuild-time panel
 * opened at the same anchor.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingInfoPanel : MonoBehaviour
{
	public Text Title;
	public Image BuildingIcon;
	public BuyButton buyButton;

	private int buildingID;
	private Transform anchor;
	private InfoPanel infoPanel;

	void Awake()
	{
		infoPanel = GetComponent<InfoPanel>();
	}

	/// <summary>
	/// Must run before OnRebuildBuilding, which reuses the stored id and anchor. Building id 5
	/// gives product id "buyBuilding_5".
	/// </summary>
	public void Initialize(int buildingID, Transform anchor)
	{
		this.buildingID = buildingID;
		this.anchor = anchor;

		Title.text = ItemText.getBuildingName(buildingID);
		BuildingIcon.sprite = SpriteLoader.instance.getSprite(SpriteType.cityIcon, buildingID);

		buyButton.setProductId ("buyBuilding_" + this.buildingID);
	}

	public void OnRebuildBuilding()
	{
		// This panel closes first; then the rebuild panel opens at the stored anchor and receives
		// the same building id.
		ClosePanel();
		InfoPanel panel = InfoPanelsManager.instance.ShowInfoPanel("BuildingRebuildTimeInfo", anchor, false, false);
		panel.GetComponent<RebuildInfoPanel>().Initialize(buildingID);
	}

	public void ClosePanel()
	{
		infoPanel.Close();
	}
}
