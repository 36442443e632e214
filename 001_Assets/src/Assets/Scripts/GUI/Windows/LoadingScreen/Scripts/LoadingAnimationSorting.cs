/*
 * Sets renderer sorting orders once in Awake so the loading scene draws in fixed layers. Active
 * child sprites go to 300 and the listed background meshes to 150, while the listed foreground
 * meshes are raised by 1000. Renderers inside each nature container get 501 and up, and everything
 * under the optional moving object gets 1001. The steps run in this order, so a later step
 * overrides an earlier one for any renderer reached by both.
 */
using UnityEngine;

public class LoadingAnimationSorting : MonoBehaviour 
{
    public MeshRenderer[] fonMesh;
    public MeshRenderer[] foregroundMesh;

    public GameObject movingObject;
    public GameObject [] natureContainers;

    void Awake() {
        SpriteRenderer[] elementsOfUI = GetComponentsInChildren<SpriteRenderer>();

        for (int i = 0; i < elementsOfUI.Length; i++) {
            elementsOfUI[i].sortingOrder = 300;
        }

        for (int i = 0; i < fonMesh.Length; i++) {
            fonMesh[i].sortingOrder = 150;
        }

        for (int i = 0; i < foregroundMesh.Length; i++) {
            // Adds to the order set in the editor instead of replacing it, so these meshes keep
            // their order relative to one another.
            foregroundMesh[i].sortingOrder += 1000;
        }

        for (int i = 0; i < natureContainers.Length; i++) {
            // Passing true includes inactive children, unlike the GetComponentsInChildren call at
            // the top of Awake.
            SpriteRenderer[] foregroundSpriteElements = natureContainers[i].GetComponentsInChildren<SpriteRenderer>(true);

            for (int j = 0; j < foregroundSpriteElements.Length; j++) {
                // Order grows with both the renderer index and the container index. For example,
                // the third renderer (j=2) of the second container (i=1) gets 500+3*2=506, and
                // different pairs can land on the same value.
                foregroundSpriteElements[j].sortingOrder = 500 + (j + 1) * (i + 1);
            }

            SkinnedMeshRenderer[] foregroundMeshElementsSkin = natureContainers[i].GetComponentsInChildren<SkinnedMeshRenderer>(true);

            for (int j = 0; j < foregroundMeshElementsSkin.Length; j++) {
                foregroundMeshElementsSkin[j].sortingOrder = 500 + (j + 1) * (i + 1);
            }

            MeshRenderer[] foregroundMeshElementsNoSkin = natureContainers[i].GetComponentsInChildren<MeshRenderer>(true);

            for (int j = 0; j < foregroundMeshElementsNoSkin.Length; j++) {
                foregroundMeshElementsNoSkin[j].sortingOrder = 500 + (j + 1) * (i + 1);
            }
        }

        if (movingObject != null)
        {
            SpriteRenderer[] movingSpriteElements = movingObject.GetComponentsInChildren<SpriteRenderer>(true);

            for (int i = 0; i < movingSpriteElements.Length; i++)
            {
                movingSpriteElements[i].sortingOrder = 1001;
            }
            SkinnedMeshRenderer[] movingMeshElementsSkin = movingObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);

            for (int i = 0; i < movingMeshElementsSkin.Length; i++)
            {
                movingMeshElementsSkin[i].sortingOrder = 1001;
            }
            MeshRenderer[] movingMeshElementsNoSkin = movingObject.GetComponentsInChildren<MeshRenderer>(true);

            for (int i = 0; i < movingMeshElementsNoSkin.Length; i++)
            {
                movingMeshElementsNoSkin[i].sortingOrder = 1001;
            }
        }
    }
}
