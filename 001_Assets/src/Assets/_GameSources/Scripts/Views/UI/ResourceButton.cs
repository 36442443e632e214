/*
 * Button view that switches its background and resource icon between a disabled and an enabled
 * sprite. Both sprite arrays are indexed by the DISABLED and ENABLED constants according to
 * _isEnabled. When a resource kind is set, the icons come from SpriteLoader: resourceKindSmallBW
 * fills the disabled slot and resourceKindSmall fills the enabled one. Awake locates the Button
 * that CanPressed toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceButton : MonoBehaviour
{
	const int DISABLED = 0;
	const int ENABLED = 1;

	[SerializeField]
	private Image buttonBackground;
	[SerializeField]
	private Image resourceIcon;
	[SerializeField]
	private Text textLable;
	[SerializeField]
	private Sprite[] backgroundSprite = new Sprite[2];
	[SerializeField]
	private ResourceKind resourceKind;

	private Sprite[] _iconSprite = new Sprite[2];
	protected Button _button;
	protected bool _isEnabled = true;

	private void Awake()
	{
		findButton();
	}

	protected virtual void Start()
	{
		updateBackground();
		// With Absent, the icon image keeps the sprite it already had.
		if(resourceKind !=  ResourceKind.Absent)
		{
			loadResourceIcons();
			updateIcon();
		}
	}

	public string text 
	{
		get 
		{
			return (textLable != null && textLable.text != null) ? textLable.text : string.Empty;
		}
		set 
		{
			if(textLable != null && textLable.text != value)
			{
				textLable.text = value;
			}
		}
	}

	public void setResourceKind(ResourceKind resourceKind)
	{
		// Icons reload only when the kind actually changes.
		if (this.resourceKind != resourceKind)
		{
			this.resourceKind = resourceKind;
			loadResourceIcons();
			updateIcon();
		}
	}

	public void enableButton(bool enable)
	{
		// enableButton changes only the sprites; clicks are toggled separately through CanPressed.
		if(_button == null) findButton();
		_isEnabled = enable;
		updateBackground();
		updateIcon();
	}

	public void CanPressed(bool pressed)
	{
		// Requires findButton to have found a Button.
		_button.enabled = pressed;
	}

	public void enableIcons(bool enable)
	{
		if(resourceIcon != null) resourceIcon.gameObject.SetActive(enable);
	}

	private void updateBackground()
	{
		buttonBackground.sprite = backgroundSprite[_isEnabled ? ENABLED : DISABLED];
	}

	private void updateIcon()
	{
		if(resourceIcon != null)
		{
			resourceIcon.sprite = _iconSprite[_isEnabled ? ENABLED : DISABLED];
		}
	}

	private void loadResourceIcons()
	{
		if(resourceIcon != null)
		{
			_iconSprite[DISABLED] = SpriteLoader.instance.getSprite(SpriteType.resourceKindSmallBW, (int)resourceKind);
			_iconSprite[ENABLED ] = SpriteLoader.instance.getSprite(SpriteType.resourceKindSmall, (int)resourceKind);
		}
	}

	protected void findButton()
	{
		_button = GetComponent<Button>(); 
		
		if(_button == null)
		{
			// Searches the children when this object has no Button, and logs when neither has one.
			_button = GetComponentInChildren<Button>();
		}
		
		if (_button == null)
		{
			Debug.Log("button not found on: " + this.createFullNameOfObject());
		}
	}
}
