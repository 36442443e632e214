/*
 * Displays one gift slot on a social collection wheel: a gift icon plus a count label. Setup loads
 * the icon by id, dims it to 0.7 alpha when the count is zero, and keeps the label hidden until
 * ShowItemsCount is called. SetupEmpty shows 0 with no icon.
 */
using UnityEngine;

public class SectorGiftItem : MonoBehaviour
{
	public bool IsMainWheel = false;

	[SerializeField]
	private TextMesh detailCountMesh;
	
	[SerializeField]
	private SpriteRenderer detailRendererComponent;

	private SpriteRenderer rendererComponent;
	private Transform transComponent;

	void Awake()
	{
		transComponent = GetComponent<Transform>();
		rendererComponent = GetComponent<SpriteRenderer>();

		// IsMainWheel is read only here, so it must be set before Awake; changing it later leaves
		// the label's sorting order as it was.
		int orderValue = 63;
		if (IsMainWheel) orderValue = 66;

		detailCountMesh.gameObject.GetComponent<Renderer>().sortingOrder = orderValue;
	}

	void Update()
	{
		// World angles are rewritten every frame, so the slot stays at 20 degrees and its label
		// stays upright while the parent wheel spins.
		transComponent.eulerAngles = new Vector3(0, 0, 20);
		detailCountMesh.transform.eulerAngles = new Vector3(0, 0, 0);
	}

	public void SetupEmpty()
	{
		detailCountMesh.text = 0.ToString();
		detailRendererComponent.enabled = false;
	}

	public void Setup(int count, int id)
	{
		detailCountMesh.text = count.ToString();
		detailRendererComponent.enabled = true;

		detailRendererComponent.sprite = SpriteLoader.instance.getSprite(SpriteType.socialGiftIcon, id);

		float floatValue = 1;
		if(count == 0) floatValue = 0.7f;		

		Color tempColor = detailRendererComponent.color;
			  tempColor.a = floatValue;
			  detailRendererComponent.color = tempColor;

		detailCountMesh.gameObject.SetActive(false);
	}

	public void HideItemsCount()
	{
		detailCountMesh.gameObject.SetActive(false);
	}

	public void ShowItemsCount()
	{
		detailCountMesh.gameObject.SetActive(true);
	}
}
