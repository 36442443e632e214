/*
 * A toggle button for one secondary parameter of an item: setting secondParam redraws it. A click
 * flips the parameter's isHold flag, plays a sound, raises OnSelect and redraws. A held parameter
 * makes the back image transparent and shows selectedBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForgeRefinementParamItem : MonoBehaviour
{
	public event ForgeRefinementParamItemEventHandler OnSelect;

	public GameObject back;
	public GameObject selectedBack;
	public Image typeImage;
	public Text valueLabel;

	public ItemProfile.ItemSecondParam secondParam { get { return mSecondParam;}
		set
		{
			mSecondParam = value;
			UpdateButton();
		}
	}
	ItemProfile.ItemSecondParam mSecondParam;

	void Start()
	{
		UpdateButton();
	}

	void OnDestroy()
	{
		mSecondParam = null;
	}

	void UpdateButton()
	{
		if (mSecondParam == null)
		{
			return;
		}
		if (back != null)
		{
			back.GetComponent<Image>().color = new Color(1f, 1f, 1f, mSecondParam.isHold ? 0f : 1f);
			if (selectedBack != null)
			{
				selectedBack.SetActive(mSecondParam.isHold);
			}
		}
		typeImage.sprite = SpriteLoader.instance.getSprite(SpriteType.forgeIconTypes, mSecondParam.kind.ToString());
		// The value is rounded, so 12.6 shows as "13%".
		valueLabel.text = (int)Mathf.Round(mSecondParam.value) + "%";
	}
	
	public void OnButtonClick()
	{
		if (mSecondParam == null)
		{
			return;
		}
		// The flag changes on the ItemSecondParam object itself, so any other holder of that
		// object sees it.
		mSecondParam.isHold = !mSecondParam.isHold;
		SoundManager.instance.playEffect(SoundID.forgeParamLock);
		if (OnSelect != null)
		{
			OnSelect(this);
		}
		UpdateButton();
	}

	public void UpdateButtonType(bool isHigher)
	{
		if (isHigher)
		{
			back.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite(SpriteType.forgeUpdateTypes, "Up");
		}
		else
		{
			back.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite(SpriteType.forgeUpdateTypes, "Down");
		}
	}
}
