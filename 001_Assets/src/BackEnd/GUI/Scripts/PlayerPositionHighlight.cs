/*
 * Keeps a UI image hidden from startup, then shows it at a chosen alpha when SetAlpha is called.
 */
using UnityEngine;

public class PlayerPositionHighlight : MonoBehaviour
{
    public enum Side
    {
        Left,
        Right
    }

	public Side side;

    public UnityEngine.UI.Image image;
    
    void Awake()
    {
        image.gameObject.SetActive(false);
    }

    public void SetAlpha(float alpha)
    {
        // Color is a struct, so it is copied, changed and assigned back.
        Color color = image.color;
        color.a = alpha;
        image.color = color;

        image.gameObject.SetActive(true);
    }
}
