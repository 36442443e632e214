/*
 * Shows the tower's icon, level, hp and armor on an upgrade panel and refreshes the numbers when
 * its UpgradeDataSource reports a finished upgrade. The title key includes the game type, such as
 * TowerUpgradePanelPveTitle for Pve.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerUpgradePanel : MonoBehaviour {
    public Image icon;

    public Text title;
    public Text levelValue;
    public Text hpValue;
    public Text armorValue;
	
	public GameObject hintButton;

    private UpgradeDataSource _dataSource;

    void Start() {
        _dataSource = GetComponent<UpgradeDataSource>();
        _dataSource.setTarget(Profile.instance.tower);
        _dataSource.onUpgradeStarted += OnUpgradeStarted;
        _dataSource.onUpgradeFinished += OnUpgradeFinished;

        icon.GetComponent<Image>().sprite = SpriteLoader.instance.getFortressSpriteForGameType(Profile.instance.GameType);

        title.text = Strings.instance["TowerUpgradePanel" + Profile.instance.GameType.ToString() + "Title"];

        UpdateComponents();
    }

    void OnUpgradeStarted(UpgradeDataSource sender) {}
    
	void OnUpgradeFinished(UpgradeDataSource sender) {
        UpdateComponents();
    }

    void UpdateComponents() {
        TowerProfile tower = Profile.instance.tower;

        levelValue.text = "" + tower.Level;
        hpValue.text = "" + tower.StatHP;
        armorValue.text = "" + tower.StatArmor;
		
		// The hint button shows once the tower level has reached the town level: with tower 5 and
		// town 5 no upgrade is possible, so the hint appears.
		bool canUpgrade = tower.Level < Profile.instance.townLevel;
		hintButton.SetActive(!canUpgrade);
    }

    public void OnCloseButtonClick() {
        GetComponent<InfoPanel>().Close();
    }
}
