/*
 * Each frame, this fits the RectTransform between four world-space transforms. It projects them to
 * screen points through Camera.main and, in canvas-reference mode, rescales those points into the
 * root canvas size read once in Start. It adds per-side offsets, writes the edges, then recentres
 * the rect.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class AnchorHelper : MonoBehaviour
{
	[SerializeField]
	ScreenConvertionType convertionType = ScreenConvertionType.canvasReference;
	[SerializeField]
	Transform leftSide;
	[SerializeField]
	Transform rightSide;
	[SerializeField]
	Transform upSide;
	[SerializeField]
	Transform downSide;
	[SerializeField]
	Vector2 anchoredPositionOffset;
	CanvasScaler rootCanvasScaler;
	[SerializeField]
	private float UpPostionOffset;
	[SerializeField]
	private float DownPostionOffset;
	[SerializeField]
	private float LeftPostionOffset;
	[SerializeField]
	private float RightPostionOffset;
	
	private Vector2 calculatedSize;

	// Use this for initialization
	void Start ()
	{
		rootCanvasScaler = transform.root.GetComponent<CanvasScaler>();
		// Read only here, so a later change in the root canvas size goes unseen.
		calculatedSize = rootCanvasScaler.GetComponent<RectTransform>().sizeDelta;
	}
	
	// Update is called once per frame
	void Update ()
	{
		RectTransform rectTransform = GetComponent<RectTransform>();
		if (rectTransform != null)
		{
			Vector2 LeftSideRectTransform = Vector2.zero;
			Vector2 RightSideRectTransform = Vector2.zero;
			Vector2 UpSideRectTransform = Vector2.zero;
			Vector2 DownSideRectTransform = Vector2.zero;
			if (convertionType == ScreenConvertionType.canvasReference) {
				// A point at x 960 on a 1920-pixel screen, with a 1080-wide canvas, maps to 540;
				// only x is used from left and right, only y from up and down.
				LeftSideRectTransform = RectTransformUtility.WorldToScreenPoint(Camera.main, leftSide.position) / Screen.width * calculatedSize.x;
				RightSideRectTransform = RectTransformUtility.WorldToScreenPoint(Camera.main, rightSide.position) / Screen.width * calculatedSize.x;
				UpSideRectTransform = RectTransformUtility.WorldToScreenPoint(Camera.main, upSide.position) / Screen.height * calculatedSize.y;
				DownSideRectTransform = RectTransformUtility.WorldToScreenPoint(Camera.main, downSide.position) / Screen.height * calculatedSize.y;
			}
			else {
				LeftSideRectTransform = RectTransformUtility.WorldToScreenPoint(Camera.main, leftSide.position);
				RightSideRectTransform = RectTransformUtility.WorldToScreenPoint(Camera.main, rightSide.position);
				UpSideRectTransform = RectTransformUtility.WorldToScreenPoint(Camera.main, upSide.position);
				DownSideRectTransform = RectTransformUtility.WorldToScreenPoint(Camera.main, downSide.position);
			}
			// Left and down feed offsetMin; right and up feed offsetMax.
			float OffsetMinX = LeftSideRectTransform.x + LeftPostionOffset;
			float OffsetMaxX = RightSideRectTransform.x + RightPostionOffset;
			float OffsetMaxY = UpSideRectTransform.y + UpPostionOffset;
			float OffsetMinY = DownSideRectTransform.y + DownPostionOffset;
			rectTransform.offsetMax = new Vector2(OffsetMaxX, OffsetMaxY);
			rectTransform.offsetMin = new Vector2(OffsetMinX, OffsetMinY);
			// Set last, so it overrides the placement from the offsets: min (100,200) and max
			// (300,400) in a 1080x1920 canvas give (-340,-660).
			rectTransform.anchoredPosition = new Vector2(Mathf.Lerp(OffsetMinX, OffsetMaxX, 0.5f), Mathf.Lerp(OffsetMinY, OffsetMaxY, 0.5f)) - (calculatedSize/2f);
		}
	}
}
