using UnityEngine;

// The forge's enhance tab: shows the parameters of the item selected in the list.
public class ForgeEnhanceTab : MonoBehaviour {
	public ForgeUpgradeItemEffect upgradeEffect;
	private ItemProfile mSelectedItem;

	public ItemProfile selectedItem {
		get { return mSelectedItem; }
		set {
			mSelectedItem = value;
			if (mSelectedItem != null) {
				upgradeEffect.UpdateCurrentParams(mSelectedItem);
			} else {
				upgradeEffect.ResetParams();
			}
		}
	}
}
