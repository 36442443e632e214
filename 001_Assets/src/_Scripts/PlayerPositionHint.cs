/*
 * Sizes and places a temporary hint for one side of the screen, mirrors it for the left side, and
 * links it to the first PlayerPositionHighlight on that side. Each frame the highlight copies the
 * hint's alpha. After five seconds the hint hides the highlight and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPositionHint : MonoBehaviour
{
	public SpriteRenderer highlightSprite;
	public SpriteRenderer messageBack;
	public Text message;

	[HideInInspector]
	public PlayerPositionHighlight.Side side;

	private PlayerPositionHighlight highlightImage;

	void Start()
	{
		float minAspect = 4f / 3f;
		float maxAspect = 16f / 9f;
		float aspect = (float)Screen.width / (float)Screen.height;
		// t is 0 at 4:3 and 1 at 16:9, and Vector3.Lerp clamps it, so wider screens keep scale 75
		// and narrower ones keep 100.
		float t = (aspect - minAspect) / (maxAspect - minAspect);

		Vector3 minScale = Vector3.one * 100;
		Vector3 maxScale = Vector3.one * 75;
		Vector3 currentScale = Vector3.Lerp (minScale, maxScale, t);
		// Keeps the sign of x so a hint already mirrored by SetSide stays mirrored.
		transform.localScale = new Vector3 (Mathf.Sign(transform.localScale.x) * currentScale.x, currentScale.y, currentScale.z);

		// This is the height of a 2048-wide area at the current aspect. At 16:9 it is 1152, which
		// puts the hint at y = -576.
		float height = 2048f / aspect;

		transform.localPosition = new Vector3 (transform.localPosition.x, -height / 2, transform.localPosition.z);

		Invoke ("Hide", 5);
	}

	void Hide()
	{
		if (highlightImage != null) {
			highlightImage.gameObject.SetActive (false);
		}
		Destroy (gameObject);
	}

	void Update()
	{
		if (highlightImage != null) {
			float alpha = highlightSprite.color.a;
			highlightImage.SetAlpha (alpha);

			alpha = messageBack.color.a;
			// Once the backing fades below half opacity the text is turned off, and nothing turns
			// it back on.
			if (alpha < 0.5f) {
				message.gameObject.SetActive (false);
			}
		}
	}

	public void SetSide( PlayerPositionHighlight.Side side )
	{
		this.side = side;
		if (side == PlayerPositionHighlight.Side.Left) {
			transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			// The message is flipped again so its text is not mirrored along with the hint.
			message.transform.localScale = new Vector3 (-message.transform.localScale.x, message.transform.localScale.y, message.transform.localScale.z);
		}

		// If no highlight has this side, highlightImage stays null, and both Update and Hide skip
		// it.
		PlayerPositionHighlight[] highlight = FindObjectsOfType<PlayerPositionHighlight> ();

		foreach (PlayerPositionHighlight h in highlight) {
			if (h.side == side) {
				highlightImage = h;
				break;
			}
		}
	}

}
