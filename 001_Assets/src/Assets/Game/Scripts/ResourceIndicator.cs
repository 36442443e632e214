/*
 * Displays the profile's amount of one resource kind as text. init and initStoreResource set the
 * kind and its icon, small outlined or regular, then fill at once. Start fills as well and
 * subscribes to profile resource changes, and a change of any kind re-reads this kind's amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceIndicator : MonoBehaviour
{
    #region Public Variables
    public ResourceKind _resourceKind{ get; private set; }

    #endregion
    /// <summary>
    /// Starts at int.MinValue so the first fill always writes the text; later fills skip the update
    /// when the amount is unchanged.
    /// </summary>
    int _prevValue = int.MinValue;
		
    public Text text;
    public Image icon;

    void Start ()
    {
        fill();

        Profile.instance.OnResourcesChange += OnResourcesChange;
    }

    void OnDestroy()
    {
        if(Profile.instance != null)
        {
            Profile.instance.OnResourcesChange -= OnResourcesChange;
        }
    }
    
    public void init (ResourceKind resourceKind)
    {
        _resourceKind = resourceKind;

        if(icon != null)
        {
            icon.sprite = SpriteLoader.instance.getSprite( SpriteType.resourceKindSmallOutline, (int)_resourceKind );
        }

        fill();
    }
    public void initStoreResource(ResourceKind resourceKind)
    {
        _resourceKind = resourceKind;
        
        if (icon != null)
        {
            icon.sprite = SpriteLoader.instance.getSprite(SpriteType.resourceKind, (int)_resourceKind);
        }
        
        fill();
    }
    void OnResourcesChange(Profile profile, ResourceKind kind, int delta)
    {
        fill ();
    }

    void fill()
    {
        // Before init runs, this reads the enum's default kind.
        int capacity = Profile.instance.GetResource( _resourceKind );

        if( _prevValue != capacity )
        {
            _prevValue = capacity;

            text.color = new Color( 186.0f/255.0f, 183/255.0f, 183.0f/255.0f );
            text.text = capacity.ToString();
        }
    }
}
