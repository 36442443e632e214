using UnityEngine;

// The forge's enhance tab: shows the parameters of the item selected in the list and upgrades its level.
public class ForgeEnhanceTab : MonoBehaviour {
	public ForgeUpgradeItemEffect upgradeEffect;
	private ItemProfile mSelectedItem;

	public ItemProfile selectedItem {
		get { return mSelectedItem; }
		// The data source gets the value even when it is null. A null value resets the upgrade
		// effect's params.
		set {
			mSelectedItem = value;
			GetComponent<UpgradeDataSource>().setTarget(mSelectedItem); // its level's upgrade, sold by the tab's controller
			if (mSelectedItem != null) {
				upgradeEffect.UpdateCurrentParams(mSelectedItem);
			} else {
				upgradeEffect.ResetParams();
			}
		}
	}
}
