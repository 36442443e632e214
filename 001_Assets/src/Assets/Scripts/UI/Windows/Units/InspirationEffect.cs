/*
 * Destroys its own GameObject lifeTime seconds after Start, three seconds by default.
 */
using UnityEngine;

public class InspirationEffect : MonoBehaviour {

    public float lifeTime = 3f;

	void Start () {
        Invoke("Hide", lifeTime);
	}

    void Hide()
    {
        Destroy(this.gameObject);
    }
}
