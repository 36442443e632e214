/*
 * Keeps at most one child of clouds active, the one whose index equals the color's enum value;
 * Normal is applied in Awake.
 */
using UnityEngine;

public class MapClouds : MonoBehaviour {
    public GameObject[] clouds;
    private MapCloudColor color;

    void Awake() {
        SetColor(MapCloudColor.Normal);
    }

    public void SetColor(MapCloudColor newColor) {
        color = newColor;

        for(int i = 0; i < clouds.Length; i++) {
            if(clouds[i] != null) {
                clouds[i].SetActive(i == (int)color);
			}
		}
	}
}
