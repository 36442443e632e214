/*
 * Shows a resource's icon after a delay. SetResource picks the sprite by resource kind, hides the
 * object, then schedules Show to turn it back on.
 */
using UnityEngine;

public class AwardCollectorItem : MonoBehaviour
{
	private SpriteRenderer icon;

	private void Start()
	{
	}

	public void SetResource(ResourceCount resource, float showDelay)
	{
		icon = GetComponent<SpriteRenderer>();
		icon.sprite = SpriteLoader.instance.getSprite(SpriteType.resourceKind, (int)resource.kind);
		base.gameObject.SetActive(false);
		Invoke("Show", showDelay);
	}

	private void Show()
	{
		base.gameObject.SetActive(true);
	}
}
