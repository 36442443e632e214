/*
 * Shows one reward resource as an icon and a count, and hides itself when the resource kind is
 * None.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleRewardsItem : MonoBehaviour 
{
  public Image icon;
  public Text countLabel;
  public RectTransform transformComponent;

  private ResourceCount _resource;

  void Awake()
  {
    // Replaces any RectTransform set in the inspector with the one on this object.
    transformComponent = GetComponent<RectTransform>();
  }

  public void setResource(ResourceCount res)
  {
    _resource = res;
    gameObject.SetActive(_resource.kind != ResourceKind.None);
    if (_resource.kind != ResourceKind.None)
    {
      icon.sprite = SpriteLoader.instance.getSprite(SpriteType.resourceKind, (int)_resource.kind);
    }
    // The count text is set even when the slot is hidden.
    countLabel.text = _resource.count.ToString();
  }
}
