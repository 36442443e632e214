/*
 * Select-all button whose state sets both its sprite and whether it can be pressed. True shows the
 * all-selected sprite and enables the button; false shows the other sprite and disables it. The
 * button starts in the false state.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllButton : MonoBehaviour
{
    [SerializeField]
    private Sprite allSelectedState;

    [SerializeField]
    private Sprite notAllSelectedState;

    [SerializeField]
    private Image checkImageComponent;

    private Image imageComponent;

    private Button buttonComponent;
	// Use this for initialization
	void Awake ()
	{
	    imageComponent = GetComponent<Image>();
	    buttonComponent = GetComponent<Button>();
	}

    void Start()
    {
        SetState(false);
    }

    public void SetState(bool state)
    {
        if (state)
        {
            imageComponent.sprite = allSelectedState;
        }
        else
        {
            imageComponent.sprite = notAllSelectedState;
        }

        buttonComponent.interactable = state;
    }
}
