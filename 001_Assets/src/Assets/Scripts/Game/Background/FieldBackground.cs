/*
 * Builds the battlefield background from sprite objects, renders them once through renderCamera
 * into a texture shown on image, and then destroys itself. Start picks kind from the game mode and
 * battlefield type, computes the grid origin and calls Create. Create rebuilds the grid tiles, the
 * edge strips and randomly placed tile, corner and bottom decorations, tracking every object in
 * sprites. It then starts the Render coroutine to take the capture. kind indexes the static
 * per-kind tables, so its integer value must be 0 to 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using taltalia;

public class FieldBackground : MonoBehaviour
{
    /// <summary>
    /// Each tile position visited gets a decor with this probability, up to the matching maximum
    /// count; field decors use the lower 0.25 chance.
    /// </summary>
    const float ADD_TILE_DECOR_CHANCE = 0.5f;
    const int MAX_TILE_DECORS_COUNT = 20;

    const float ADD_FIELD_DECOR_CHANCE = 0.25f;
    const int MAX_FIELD_DECORS_COUNT = 10;

    const int MIN_BOTTOM_DECORS_COUNT = 5;
    const int MAX_BOTTOM_DECORS_COUNT = 10;

    public Transform tiles;
    public Transform sides;
    public Transform tileDecors;
    public Transform fieldDecors;
    public Transform bottomDecors;

    public int startOrder;

    /// <summary>
    /// Rows are indexed by (int)kind and columns are top, right, bottom, left; each entry is the
    /// number of sprite variants for that side, and zero skips the side.
    /// </summary>
    static int[,] sidesCount = new int[,]
    {
        {2, 2, 2, 2},
        {2, 2, 0, 2},
        {1, 1, 0, 1},
        {2, 2, 0, 2},
    };

    /// <summary>
    /// Number of numbered decor variants per kind in each decor folder; a zero in bottomDecorsCount
    /// skips bottom decorations for that kind.
    /// </summary>
    static int[] tileDecorsCount = new int[] { 12, 13, 5, 13 };
    static int[] fieldDecorsCount = new int[] { 2, 4, 10, 7 };
    static int[] bottomDecorsCount = new int[] { 0, 0, 7, 0 };

    public Camera renderCamera;
    public SpriteRenderer image;

    [HideInInspector]
    public FieldKind kind;

    /// <summary>
    /// Local position of tile (0,0), chosen so the grid is centered on the parent; e.g. MAP_WIDTH 5
    /// and CELL_WIDTH 2 give xDelta -5 + 1 = -4, so column centers run from -4 to 4.
    /// </summary>
    float xDelta;
    float yDelta;

    /// <summary>
    /// Every created object is added here so Clear can destroy it before a rebuild.
    /// </summary>
    List<GameObject> sprites;

    void Start()
    {
        // Ship and unknown battlefield types in an arena game leave kind unchanged.
        if (Game.instance.gameMode == GameMode.ArenaGame)       //Arena
        {
            switch (Profile.instance.GameType)
            {
                case BattlefieldType.Pve:
                case BattlefieldType.Zombie:
                    kind = FieldKind.Map;
                    break;
                case BattlefieldType.Raid:
                    kind = FieldKind.Raids;
                    break;
                case BattlefieldType.Arena:
                    kind = FieldKind.Arena;
                    break;
                case BattlefieldType.Ship:
                    break;
                default:
                    break;
            }
        }
        else if (Game.instance.gameMode == GameMode.ShipGame)
            kind = FieldKind.Sea;

        xDelta = -Game.instance.MAP_WIDTH  * Game.instance.CELL_WIDTH / 2f + Game.instance.CELL_WIDTH / 2f;
        yDelta = Game.instance.MAP_HEIGHT * Game.instance.CELL_HEIGHT / 2f - Game.instance.CELL_HEIGHT / 2f;

        sprites = new List<GameObject>();
        // sprites must exist before Create, because Create begins by clearing it.
        Create();

    }

    void Clear()
    {
        foreach (var sprite in sprites)
        {
            Destroy(sprite);
        }
        sprites.Clear();
    }

    void Create()
    {
        Clear();

        int width = Game.instance.MAP_WIDTH;
        int height = Game.instance.MAP_HEIGHT;

        // One base tile per cell, row by row, at the lowest sorting order.
        for (int i = 0; i < height; ++i)
        {
            for (int j = 0; j < width; ++j)
            {
                sprites.Add(CreateSprite(GetTilePos(j, i), tiles, "Tile" + j + "x" + i, "tile", startOrder));
            }
        }

        int sideIndex;
        // Edge pieces sit on the outer tiles, each with a random variant below that side's count,
        // e.g. a count of 2 gives top_0 or top_1; top and bottom draw at startOrder+1, left and
        // right at startOrder+2.
        if (sidesCount[(int)kind, 0] > 0)
        {
            for (int j = 0; j < width; ++j)
            {
                sideIndex = Random.Range(0, sidesCount[(int)kind, 0]);
                sprites.Add(CreateSprite(GetTilePos(j, 0), sides, "Top" + j, "top_" + sideIndex, startOrder + 1));
            }
        }

        if (sidesCount[(int)kind, 1] > 0)
        {
            for (int i = 0; i < height; ++i)
            {
                sideIndex = Random.Range(0, sidesCount[(int)kind, 1]);
                sprites.Add(CreateSprite(GetTilePos(width - 1, i), sides, "Right" + i, "right_" + sideIndex, startOrder + 2));
            }
        }

        if (sidesCount[(int)kind, 2] > 0)
        {
            for (int j = 0; j < width; ++j)
            {
                sideIndex = Random.Range(0, sidesCount[(int)kind, 2]);
                sprites.Add(CreateSprite(GetTilePos(j, height - 1), sides, "Bottom" + j, "bottom_" + sideIndex, startOrder + 1));
            }
        }

        if (sidesCount[(int)kind, 3] > 0)
        {
            for (int i = 0; i < height; ++i)
            {
                sideIndex = Random.Range(0, sidesCount[(int)kind, 3]);
                sprites.Add(CreateSprite(GetTilePos(0, i), sides, "Left" + i, "left_" + sideIndex, startOrder + 2));
            }
        }

        // Every tile center is a candidate; each pass draws one at random and removes it whether
        // or not a decor was placed, so a position is tried at most once.
        List<Vector3> availablePositions = new List<Vector3>();
        for (int i = 0; i < height; ++i)
        {
            for (int j = 0; j < width; ++j)
            {
                availablePositions.Add(GetTilePos(j, i));
            }
        }

        // Variants are used in turn from a random start and wrap at the kind's count, so
        // neighbouring placements differ whenever more than one variant exists.
        int decorIndex = Random.Range(0, tileDecorsCount[(int)kind]);
        int attemptsCount = 0;

        do
        {
            int rand = Random.Range(0, availablePositions.Count);
            var chance = Random.Range(0f, 1f);

            if (chance < ADD_TILE_DECOR_CHANCE)
            {
                sprites.Add(CreateSprite(availablePositions[rand], tileDecors, "Decor" + attemptsCount, "TileDecors/decor_" + decorIndex, startOrder + 3));

                decorIndex++;
                if (decorIndex == tileDecorsCount[(int)kind])
                    decorIndex = 0;

                // Counts placed decors, not tries: the loop ends at the cap or when candidates run
                // out, and the count also numbers the object names.
                attemptsCount++;
            }

            availablePositions.RemoveAt(rand);

        } while (availablePositions.Count > 0 && attemptsCount < MAX_TILE_DECORS_COUNT);

        // Field decors use interior grid corners only, since both indices start at 1; a 5x5 map
        // gives 4x4 = 16 candidates.
        availablePositions = new List<Vector3>();
        for (int i = 1; i < height; ++i)
        {
            for (int j = 1; j < width; ++j)
            {
                availablePositions.Add(GetCornerPos(j, i));
            }
        }

        decorIndex = Random.Range(0, fieldDecorsCount[(int)kind]);
        attemptsCount = 0;

        do
        {
            int rand = Random.Range(0, availablePositions.Count);
            var chance = Random.Range(0f, 1f);

            if (chance < ADD_FIELD_DECOR_CHANCE)
            {
                sprites.Add(CreateSprite(availablePositions[rand], fieldDecors, "Decor" + attemptsCount, "FieldDecors/decor_" + decorIndex, startOrder + 4));

                decorIndex++;
                if (decorIndex == fieldDecorsCount[(int) kind])
                    decorIndex = 0;

                attemptsCount++;
            }

            availablePositions.RemoveAt(rand);

        } while (availablePositions.Count > 0 && attemptsCount < MAX_FIELD_DECORS_COUNT);

        if (bottomDecorsCount[(int) kind] > 0)
        {
            availablePositions = new List<Vector3>();
            // Candidates are evenly spaced x offsets at steps of one twentieth of the map width,
            // starting one step in and stopping before the full width; a map 10 wide gives 0.5 to
            // 9.5, about 19 positions.
            var mapWidth = width * Game.instance.CELL_WIDTH;
            const float offset = 0f;
            var stepOffset = (mapWidth - offset*2)/20f;
            var startOffset = offset + stepOffset;
            do
            {
                availablePositions.Add(GetBottomPos(startOffset));
                startOffset += stepOffset;
            } while (startOffset < mapWidth - offset);

            decorIndex = Random.Range(0, bottomDecorsCount[(int) kind]);
            // Integer Random.Range excludes its upper bound, so 5 to 10 bottom decors are placed,
            // with no chance roll.
            var desireCount = Random.Range(MIN_BOTTOM_DECORS_COUNT, MAX_BOTTOM_DECORS_COUNT+1);
            attemptsCount = 0;
            do
            {
                int rand = Random.Range(0, availablePositions.Count);
                sprites.Add(CreateSprite(availablePositions[rand], bottomDecors, "Decor" + attemptsCount, "BottomDecors/decor_" + decorIndex, startOrder + 5));

                decorIndex++;
                if (decorIndex == bottomDecorsCount[(int)kind])
                    decorIndex = 0;

                attemptsCount++;

                availablePositions.RemoveAt(rand);

            } while (availablePositions.Count > 0 && attemptsCount < desireCount);
        }

        // Started by name, so the coroutine method must keep the name Render.
        StartCoroutine("Render");
    }

    /// <summary>
    /// Row index grows downward, so y is subtracted from the top row's height.
    /// </summary>
    Vector3 GetTilePos(int x, int y)
    {
        return new Vector3(xDelta + x * Game.instance.CELL_WIDTH, yDelta - y * Game.instance.CELL_HEIGHT, 0f);
    }

    /// <summary>
    /// Top-left corner of cell (x, y), half a cell left of and above its center.
    /// </summary>
    Vector3 GetCornerPos(int x, int y)
    {
        return new Vector3(xDelta + x * Game.instance.CELL_WIDTH - Game.instance.CELL_WIDTH / 2f, yDelta - y * Game.instance.CELL_HEIGHT + Game.instance.CELL_HEIGHT / 2f, 0f);
    }

    /// <summary>
    /// x is measured from the grid's left edge; -yDelta minus half a cell is the bottom edge of the
    /// last row, because the last row's center works out to -yDelta.
    /// </summary>
    Vector3 GetBottomPos(float x)
    {
        return new Vector3(xDelta + x - Game.instance.CELL_WIDTH / 2f, -yDelta -Game.instance.CELL_HEIGHT / 2f, 0f);
    }

    GameObject CreateSprite(Vector3 pos, Transform parent, string objectName, string spriteName, int order)
    {
        var tile = new GameObject();
        tile.name = objectName;
        tile.layer = 16;
        tile.transform.SetParent(parent, false);
        tile.transform.localPosition = pos;
        var sRenderer = tile.AddComponent<SpriteRenderer>();
        sRenderer.sortingOrder = order;

        // Sprites load from the kind's folder, e.g. Sea/TileDecors/decor_3.
        var sprite = SpriteLoader.instance.getSprite(SpriteType.fieldBackground, kind.ToString() + "/" + spriteName);
        sRenderer.sprite = sprite;
        return tile;
    }

    /// <summary>
    /// Waits for the end of the frame so the objects made in Create are drawn, then renders the
    /// camera once into a 1120x1120 render texture and copies the active target into a Texture2D
    /// with ReadPixels.
    /// </summary>
    IEnumerator Render()
    {
        yield return new WaitForEndOfFrame();

        var targetTexture = new RenderTexture(1120, 1120, 24, RenderTextureFormat.Default);
        RenderTexture.active = targetTexture;
        Graphics.SetRenderTarget(targetTexture);
        renderCamera.targetTexture = targetTexture;
        renderCamera.Render();
        var texture = new Texture2D(targetTexture.width, targetTexture.height, TextureFormat.ARGB32, false);
        texture.ReadPixels(new Rect(0, 0, targetTexture.width, targetTexture.height), 0, 0, false);
        texture.Apply();

        var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        image.sprite = sprite;
        image.gameObject.SetActive(true);

        // The camera and active render targets are reset so later rendering goes back to normal
        // before this object destroys itself.
        renderCamera.targetTexture = null;
        image = null;
        RenderTexture.active = null;
        Graphics.SetRenderTarget(null);
        Destroy(gameObject);
    }
}
