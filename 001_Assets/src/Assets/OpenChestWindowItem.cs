/*
 * Shows one chest reward. The count appears at once, and the icon, a small unit icon for kinds
 * from 5000 up or a resource icon otherwise, is shown after 2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenChestWindowItem : MonoBehaviour {
	public SpriteRenderer spriteRenderer;
	public Text countLabel;
	
	[HideInInspector]
	public ResourceCount resourceCount;

	void Start () {
		int resourceId = (int)resourceCount.kind;
		if (resourceId >= 5000) {
			spriteRenderer.sprite = SpriteLoader.instance.getSprite (SpriteType.unitIconSmall, GetUnitIconId(resourceId));
		} else {
			spriteRenderer.sprite = SpriteLoader.instance.getSprite(SpriteType.resourceKind, resourceId);
		}
		spriteRenderer.gameObject.SetActive(false);
		Invoke("ShowIcon", 2f);
		
		countLabel.text = resourceCount.count + "";
	}
	
	void ShowIcon() {
		spriteRenderer.gameObject.SetActive(true);
	}

	/// <summary>
	/// Unit icon ids are the unit id times 100, plus 1 for ids 5025 to 5029, so 5026 gives 502601
	/// and 5030 gives 503000.
	/// </summary>
	int GetUnitIconId (int id) {
		// костыли, возразить не могу
		if (id >= 5025 && id <= 5029)
			return id * 100 + 1; 
		return id * 100;
	}
}
