/*
 * Holds the vertex, UV and triangle arrays that BattleLoadingFader turns into a mesh for one
 * screen piece.
 */
using UnityEngine;

public class CustomMeshData : MonoBehaviour 
{
    public Vector3[] vertices;
    public Vector2[] uvs;
    public int[] triangles;
}
