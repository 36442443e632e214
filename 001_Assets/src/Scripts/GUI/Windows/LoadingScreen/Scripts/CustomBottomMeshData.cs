/*
 * Fills the inherited mesh arrays in Start with a five-point shape 3.5 units wide: a left edge
 * from y 0 to 1 and a top that slopes from (0,1) down to (3.5,0.7). UV u maps x 0..3.5 to 0..1,
 * and v stays within 0..0.36. Its three triangles all wind clockwise in x-y, the winding Unity
 * renders as front-facing.
 */
using UnityEngine;

public class CustomBottomMeshData : CustomMeshData
{
    void Start()
    {
        Vector3 pointOne = new Vector3(0f, 1f, 0f);
        Vector3 pointTwo = new Vector3(3.5f, 0.7f, 0f);
        Vector3 pointThree = new Vector3(0f, 0.7f, 0f);
        Vector3 pointFour = new Vector3(0f, 0f, 0f);
        Vector3 pointFive = new Vector3(3.5f, 0f, 0f);

        vertices = new Vector3[]{ pointOne, pointTwo, pointThree, pointFour, pointFive };

        uvs = new Vector2[]{ new Vector2(0f, 0.36f),
                             new Vector2(1f, 0.27f),
                             new Vector2(0f, 0.27f),
                             new Vector2(0f, 0f),
                             new Vector2(1f, 0f)};

        triangles = new int[]{ 0, 1, 2, 1, 4, 2, 2, 4, 3};
    }
}
