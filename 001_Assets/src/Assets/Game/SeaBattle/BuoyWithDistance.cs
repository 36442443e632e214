/*
 * Fills a distance marker with formatted sea distance text and a user picture, showing the default
 * sprite until the picture lookup for that user id replaces it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuoyWithDistance : MonoBehaviour {
    public Text text;
    public Image image;
    public Sprite defaultUserpick;

    public void init(int distance, long userId)
    {
        text.text = ItemText.getSeaDistanceText(distance);
        showUserpick(userId);
    }

    void showUserpick(long userId)
    {
        if (image != null)
        {
            image.sprite = defaultUserpick;

            UserpicHelper.showPlayerPicture(image, userId.ToString(), null);
        }
    }
}
