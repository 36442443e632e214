/*
 * Fills the inherited arrays in Start with a six-point strip 3.5 units wide, split into four
 * clockwise triangles. Its left edge spans y 0.3 to 0.95 and its right edge 0 to 1.25. UV v runs
 * from 0 to 0.42.
 */
using UnityEngine;

public class CustomMiddleMeshData : CustomMeshData
{
    void Start()
    {
        Vector3 pointOne = new Vector3(0f, 0.95f, 0f);
        Vector3 pointTwo = new Vector3(3.5f, 1.25f, 0f);
        Vector3 pointThree = new Vector3(0f, 0.3f, 0f);
        Vector3 pointFive = new Vector3(3.5f, 0f, 0f);
        Vector3 pointSix = new Vector3(3.5f, 0.95f, 0f);
        Vector3 pointSeven = new Vector3(3.5f, 0.3f, 0f);

        // Array order, not the variable names, sets the indices used by triangles, so index 2 is
        // pointSix and index 5 is pointFive.
        vertices = new Vector3[]{ pointOne, pointTwo, pointSix, pointThree, pointSeven, pointFive };

        uvs = new Vector2[]{
 new Vector2(0f, 0.3f),
 new Vector2(1f, 0.42f),
 new Vector2(1f, 0.26f),
 new Vector2(0f, 0f),
 new Vector2(1f, 0.07f),
 new Vector2(1f, 0f)};

        triangles = new int[]{ 0, 1, 2, 0, 2, 4, 0, 4, 3, 3, 4, 5};
    }
}
