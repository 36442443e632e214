using UnityEngine;

public class HeroHailResourceItem : MonoBehaviour
{
	public BuyButton buyButton;
	public GameObject emptyIcon;

	void Awake ()
	{
		buyButton.activationEventHandler += UpdateCellAndButton;
	}
	
	void UpdateCellAndButton (BuyButton sender, bool isActivated)
	{
		emptyIcon.SetActive (false);
		buyButton.gameObject.SetActive (true);

		// Нет ресурсов? Отодвигаем плашку на последнее место.
		// Теперь они будут отображаться в конце.
		if (!isActivated)
			transform.SetAsLastSibling ();
	}
	
	void OnDestroy ()
	{		
		buyButton.activationEventHandler -= UpdateCellAndButton;
	}
}
