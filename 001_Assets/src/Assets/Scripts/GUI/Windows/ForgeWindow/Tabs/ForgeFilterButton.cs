using UnityEngine;


// A button of the forge's item list that shows only the items of one kind.
public class ForgeFilterButton : MonoBehaviour {
	public ItemKind itemKind;
	public GameObject selection;
	private bool mSelected;

	public event ForgeFilterButtonEventHandler OnSelect;

	public bool selected {
		get { return mSelected; }
		set {
			mSelected = value;
			selection.SetActive(mSelected);
		}
	}

	/// <summary>
	/// This only raises OnSelect. The listener decides which button ends up selected.
	/// </summary>
	public void OnButtonClick () {
		if (OnSelect != null) {
			OnSelect(this);
		}
	}
}
