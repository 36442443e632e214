/*
 * Integer stepper whose add and remove handlers change value by one. The setter refreshes the
 * label and raises OnValueChange only on a real change. Awake shows initValue without raising the
 * event.
 */
using UnityEngine.UI;
using UnityEngine;

public class UpDownInput : MonoBehaviour
{
	public event UpDownInputEventHandler OnValueChange;

	public int initValue;
	public Text label;
	
	private int mValue;
	public int value
	{
		get
		{
			return mValue;
		}
		set
		{
			if(mValue != value)
			{
				mValue = value;
				label.text = ""+value;

				if(OnValueChange != null)
				{
					OnValueChange(this);
				}
			}		
		}
	}

	void Awake()
	{
		mValue = initValue;
		label.text = ""+mValue;
	}
	
	public void OnAddButtonClick()
	{
		++value;
	}

	public void OnRemButtonClick()
	{
		--value;
	}
}
