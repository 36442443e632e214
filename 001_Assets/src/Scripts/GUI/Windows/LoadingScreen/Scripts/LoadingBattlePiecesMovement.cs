/*
 * Awake divides the object's vertical scale by RescaleTracer's height factor. Move plays the
 * ScreenShotMove state, then a coroutine calls the callback after 2 seconds and destroys this
 * object one second later.
 */
using UnityEngine;
using System.Collections;

public class LoadingBattlePiecesMovement : MonoBehaviour 
{
    public GameObject[] movementPieces;
    private float movementSpeed = 0.1f;

    void Awake()
    {
        UpdateScale();
    }

    private void UpdateScale()
    {
        Vector3 scale = GetComponent<RectTransform>().localScale;
        // The two-argument Vector3 constructor sets z to 0.
        var newScale = new Vector3(scale.x, scale.y / RescaleTracer.instance.scaleFactorByHeight);
        GetComponent<RectTransform>().localScale = newScale;
    }

    public void Move(System.Action completed)
    {
        GetComponent<Animator>().Play("ScreenShotMove");
        StartCoroutine(DestroyContainer(completed));
    }

    private IEnumerator DestroyContainer(System.Action completed)
    {
        yield return new WaitForSeconds(2f);
        // The callback may be null. Destruction still follows a second later.
        if (completed != null) completed();
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
