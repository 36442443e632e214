/*
 * Counts down a lifetime each frame and, when it reaches zero or less, destroys its object and
 * calls the callback given to Init.
 */
using UnityEngine;

public class BoostCloud : MonoBehaviour
{
    float _lifeTime;
    System.Action _cloudDestroyed;

    public void Init(float lifeTime, System.Action cloudDestroyed)
    {
        _lifeTime = lifeTime;
        _cloudDestroyed = cloudDestroyed;
        // Detaches from the anchor while keeping world position, so the cloud no longer follows
        // the unit.
        transform.SetParent(null, true);
    }

    void Update()
    {
        _lifeTime -= Time.deltaTime;
        if (_lifeTime <= 0)
        {
            GameObject.Destroy(gameObject);
            // Unity destroys the object after the current update, so this callback runs once.
            _cloudDestroyed();
        }
    }
}
