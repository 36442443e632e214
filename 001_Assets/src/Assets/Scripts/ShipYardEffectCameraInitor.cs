/*
 * Renders the attached camera into a new render texture the size of the screen, and gives that
 * texture to the RawImage material's _BackTex property at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipYardEffectCameraInitor : MonoBehaviour
{
    public RawImage TextureTarget;

    void Start()
    {
        var camera = GetComponent<Camera>();
        if (camera)
        {
            var target = new RenderTexture(Screen.width, Screen.height, 0);
            camera.targetTexture = target;

            TextureTarget.material.SetTexture("_BackTex", target);
        }
    }
}
