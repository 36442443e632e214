/*
 * Raises the sorting order of every renderer in this object's hierarchy by 60 at start.
 */
using UnityEngine;

public class MeshSortLayerChanger : MonoBehaviour {
    void Start() {
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++) {
            renderers[i].sortingOrder += 60;
        }
    }
}
