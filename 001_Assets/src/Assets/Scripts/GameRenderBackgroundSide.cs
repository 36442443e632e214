/*
 * Fills a 12 by 7 grid of background tiles with random sprites on Awake. Each tile is parented
 * under tiles and gets a sprite id that differs from the previous tile's id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameRenderBackgroundSide : MonoBehaviour
{
    public Material spritesMaterial;
    public Transform tiles;
    List<GameObject> tilesList;
    float dX, dY;

    /// <summary>
    /// Static, so the no-repeat rule also holds across separate grids.
    /// </summary>
    private static int lastTileId = -1;

    // Use this for initialization
    void Awake ()
    {
        tilesList = new List<GameObject>();
        dX = -4.20f;
        dY = +7.68f;
        for (var y = 0; y < 12; y++)
        {
            for (var x = 0; x < 7; x++)
            {
                tilesList.Add(CreateTile(x, y));
            }
        }
    }
	
    GameObject CreateTile(int x, int y)
    {
        GameObject tile = new GameObject();
        tile.name = "Tile";
        tile.layer = 15;
        tile.transform.SetParent(tiles, false);
        // Tiles are 1.28 units apart and sit half a tile in from the origin, so x=0,y=0 lands at
        // (-3.56, 7.04) and x=6,y=11 at (4.12, -7.04).
        tile.transform.localPosition = new Vector3(dX + 0.64f + x * 1.28f, dY - 0.64f - y * 1.28f, 0);
        SpriteRenderer spriteRenderer = tile.AddComponent<SpriteRenderer>();
        spriteRenderer.material = spritesMaterial;
        spriteRenderer.sortingOrder = 12;
        int backTileId;
        do
        {
            // Range(1, 7) gives 1 to 6, and the draw repeats until it differs from the last id.
            backTileId = Random.Range(1, 7);
        } while (backTileId == lastTileId);
        lastTileId = backTileId;
        Sprite sprite = Resources.Load<Sprite>("Game/UI/back_tile_" + backTileId);
        spriteRenderer.sprite = sprite;
        return tile;
    }
}
