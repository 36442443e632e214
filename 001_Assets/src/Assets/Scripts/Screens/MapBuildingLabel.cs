/*
 * A label that starts hidden with its cloud animator off and shows at most once; the animated flag
 * decides whether its animator runs.
 */
using UnityEngine;

public class MapBuildingLabel : MonoBehaviour {

    public Animator cloudAnimator;

    private bool shown;

    void Awake() {
        cloudAnimator.enabled = false;
        gameObject.SetActive(false);
    }
	
	public void Show (bool animated = false) {
        if (shown) {
            return;
        }
        shown = true;

        cloudAnimator.enabled = animated;
		
		gameObject.SetActive(true);
	}
}
