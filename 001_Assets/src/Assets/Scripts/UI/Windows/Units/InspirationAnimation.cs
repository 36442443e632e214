/*
 * Spawns the inspiration effect prefab under the doll transform at most once while a static flag,
 * shared by every instance, stays set. ResetInspirationEffect, or destroying any instance, clears
 * that flag.
 */
using UnityEngine;

public class InspirationAnimation : MonoBehaviour {

    private static bool shown = false;

    public Transform doll;
    void OnDestroy()
    {
        shown = false;
    }

	public void ShowInspirationEffect () {

        if (shown)
        {
            return;
        }

        shown = true;

        GameObject effect = GameObject.Instantiate(Resources.Load<GameObject>("GUI/Windows/Units/Dolls/Inspiration"));
        effect.transform.SetParent(doll, false);
	}

    public void ResetInspirationEffect()
    {
        shown = false;
    }
}
