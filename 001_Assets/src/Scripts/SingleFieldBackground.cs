/*
 * Paints the arena floor into one 1100×1100 texture at start and shows it as a sprite. It draws
 * base tiles for every cell, then random wall pieces along the sides, then up to 20 cell
 * decorations and up to 10 corner decorations. The static kind selects the resource folder and the
 * row of each per-kind count table, so it must be set before Start runs. Every piece goes through
 * DrawTexture, which loads each texture name once into a cache, copies or alpha-blends its pixels
 * into the shared buffer, and clips anything outside it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingleFieldBackground : MonoBehaviour
{
	public static FieldKind kind = FieldKind.Arena;

	private const float ADD_TILE_DECOR_CHANCE = 0.5f;
	private const int MAX_TILE_DECORS_COUNT = 20;
	private const float ADD_FIELD_DECOR_CHANCE = 0.25f;
	private const int MAX_FIELD_DECORS_COUNT = 10;


	private static int textureWidth = 1100;
	private static int textureHeight = 1100;


	// top, right, bottom, left
	private static int[,] sidesCount = new int[,]
	{
		{ 2, 2, 2, 2 },
		{ 2, 2, 0, 2 },
		{ 1, 1, 0, 1 },
		{ 2, 2, 0, 2 }
	};

	/// <summary>
	/// These tables and sidesCount are indexed by (int)kind; each number is how many variants,
	/// numbered from 0, exist for that kind.
	/// </summary>
	private static int[] tileDecorsCount = new int[]
	{
		12, 13, 5, 13
	};

	private static int[] fieldDecorsCount = new int[]
	{
		2, 4, 10, 7
	};

	public int order = 0;

	private int xDelta;
	private int yDelta;


	private Color32[] pixels;
	private Dictionary<string, Texture2D> loadedTextures = new Dictionary<string, Texture2D> ();


	void Start()
	{
		// Centres the map in the texture: xDelta is half the width left after MAP_WIDTH cells of
		// (int)(CELL_WIDTH*100) pixels. For example, 10 cells of 1.0 leave (1100-1000)/2 = 50.
		xDelta = ((int)textureWidth - Game.instance.MAP_WIDTH * (int)(Game.instance.CELL_WIDTH * 100)) / 2;
		yDelta = ((int)textureHeight - Game.instance.MAP_HEIGHT * (int)(Game.instance.CELL_HEIGHT * 100)) / 2;



		// Create later fetches this SpriteRenderer to assign the sprite, so it must be added
		// first.
		var renderer = gameObject.AddComponent<SpriteRenderer> ();
		renderer.sortingOrder = order;

		Create ();
	}

	private void Create()
	{
		// A new buffer starts as all-zero, fully transparent pixels.
		pixels = new Color32[textureWidth * textureHeight];


		// Base tiles overwrite pixels without blending; walls and decorations drawn after them
		// blend on top.
		int mapWidth = Game.instance.MAP_WIDTH;
		int mapHeight = Game.instance.MAP_HEIGHT;

		// Рисуем основную текстуру
		for (int y = 0; y < mapHeight; ++y)
			for (int x = 0; x < mapWidth; ++x)
				DrawTexture (GetTilePos(x, y), "tile", false);

		// For each side with a nonzero count, every edge cell gets a random variant in 0..count-1,
		// since integer Random.Range excludes its upper bound. A zero count, like the bottom in
		// rows 1 to 3, skips that side.
		int index;

		// Рисуем стены
		if (sidesCount [(int)kind, 0] > 0) {
			for (int x = 0; x < mapWidth; ++x) {
				index = Random.Range (0, sidesCount [(int)kind, 0]);
				DrawTexture (GetTilePos (x, 0), "top_" + index, true);
			}
		}
		if (sidesCount[(int)kind, 1] > 0) {
			for (int y = 0; y < mapHeight; ++y) {
				index = Random.Range (0, sidesCount [(int)kind, 1]);
				DrawTexture (GetTilePos (mapWidth - 1, y), "right_" + index, true);
			}
		}
		if (sidesCount[(int)kind, 2] > 0) {
			for (int x = 0; x < mapWidth; ++x) {
				index = Random.Range (0, sidesCount [(int)kind, 2]);
				DrawTexture (GetTilePos (x, mapHeight - 1), "bottom_" + index, true);
			}
		}
		if (sidesCount[(int)kind, 3] > 0) {
			for (int y = 0; y < mapHeight; ++y) {
				index = Random.Range (0, sidesCount [(int)kind, 3]);
				DrawTexture (GetTilePos (0, y), "left_" + index, true);
			}
		}

		// Добавляем рандомные декорации на клетки
		List<Vector3> cellPosList = new List<Vector3> ();
		for (int y = 0; y < mapHeight; ++y) {
			for (int x = 0; x < mapWidth; ++x) {
				cellPosList.Add (GetTilePos (x, y));
			}
		}

		// Decorations start at a random variant and then cycle in order, wrapping to 0; for
		// example, with 5 variants starting at 3: 3, 4, 0, 1.
		index = Random.Range (0, tileDecorsCount[(int)kind]);

		int countAddedDecors = 0;
		float randChance;

		do {
			int randIndex = Random.Range (0, cellPosList.Count);

			randChance = Random.Range (0f, 1f);

			if (randChance < ADD_TILE_DECOR_CHANCE) {
				DrawTexture (cellPosList [randIndex], "TileDecors/decor_" + index, true);

				index++;
				if (index == tileDecorsCount[(int)kind])
					index = 0;

				countAddedDecors++;
			}
			// Each cell is removed whether or not the 50% roll succeeds, so it gets at most one
			// decoration. The loop ends when cells run out or 20 are placed.
			cellPosList.RemoveAt (randIndex);
		} while (cellPosList.Count > 0 && countAddedDecors < MAX_TILE_DECORS_COUNT);

		// Добавляем рандомные декорации в углу поля
		List<Vector3> cornerPosList = new List<Vector3> ();
		// Corners span 0..mapWidth and 0..mapHeight inclusive, giving (w+1)(h+1) points; for
		// example, a 6×6 map yields 49.
		for (int y = 0; y <= mapHeight; ++y) {
			for (int x = 0; x <= mapWidth; ++x) {
				cornerPosList.Add(GetCornerPos(x, y));
			}
		}

		index = Random.Range (0, fieldDecorsCount[(int)kind]);

		countAddedDecors = 0;

		do {
			int randIndex = Random.Range (0, cornerPosList.Count);

			randChance = Random.Range (0f, 1f);

			if (randChance < ADD_FIELD_DECOR_CHANCE) {
				// fromCenter centres the decoration on the grid corner instead of placing its
				// lower-left pixel there.
				DrawTexture (cornerPosList [randIndex], "FieldDecors/decor_" + index, true, true);

				index++;
				if (index == fieldDecorsCount[(int)kind])
					index = 0;

				countAddedDecors++;
			}
			cornerPosList.RemoveAt (randIndex);
		} while (cornerPosList.Count > 0 && countAddedDecors < MAX_FIELD_DECORS_COUNT);


		var fieldTexture = new Texture2D (textureWidth, textureHeight, TextureFormat.RGBA32, false);
		fieldTexture.SetPixels32 (pixels);
		// Uploads the buffer; false skips mipmap generation, matching a texture created without
		// mipmaps.
		fieldTexture.Apply(false);

		var sprite = Sprite.Create (
			fieldTexture,
			new Rect (0, 0, textureWidth, textureHeight),
			new Vector2 (0.5f, 0.5f)
		);

		gameObject.GetComponent<SpriteRenderer> ().sprite = sprite;

		// The cache serves only this pass; clearing drops its texture references once the sprite
		// exists.
		loadedTextures.Clear ();
	}

	private Vector2 GetTilePos(int x, int y)
	{
		// Texture rows count up from the bottom, so map row y=0 is placed highest, at yDelta +
		// (MAP_HEIGHT-1) cell heights, and this point is the tile's lower-left pixel.
		return new Vector2 (
			xDelta + x * (int)(Game.instance.CELL_WIDTH * 100),
			yDelta + (Game.instance.MAP_HEIGHT - y - 1) * (int)(Game.instance.CELL_HEIGHT * 100)
		);
	}

	private Vector2 GetCornerPos(int x, int y)
	{
		// Same as GetTilePos without the -1, so corner (x, y) is the top-left corner of cell (x,
		// y).
		return new Vector2 (
			xDelta + x * (int)(Game.instance.CELL_WIDTH * 100),
			yDelta + (Game.instance.MAP_HEIGHT - y) * (int)(Game.instance.CELL_HEIGHT * 100)
		);
	}

	private void DrawTexture(Vector2 pos, string textureName, bool withAlpha, bool fromCenter = false)
	{
		Texture2D sourceTexture = null;

		// Each name is loaded from Resources once per Create pass under the folder named after
		// kind.
		if (loadedTextures.ContainsKey (textureName)) {
			sourceTexture = loadedTextures [textureName];
		} else {
			sourceTexture = Resources.Load<Texture2D> ("Game/Field/" + kind.ToString () + "/" + textureName);
			loadedTextures.Add (textureName, sourceTexture);
		}
			
		var texturePixels = sourceTexture.GetPixels32();
		var width = sourceTexture.width;
		var height = sourceTexture.height;

		int xx = (int)pos.x;
		int yy = (int)pos.y;

		if (fromCenter) {
			xx -= width / 2;
			yy -= height / 2;
		}

		for (int y = 0; y < height; ++y)
			for (int x = 0; x < width; ++x) {
				// Row-major index into the buffer; the bounds check skips pixels outside the
				// texture instead of letting them wrap into neighbouring rows.
				int i = (yy + y) * textureWidth + (xx + x);

				if (xx + x >= 0 && xx + x < textureWidth && yy + y >= 0 && yy + y < textureHeight) {
					Color32 cell = texturePixels [y * width + x];

					if (withAlpha) {
						pixels [i] = AddColor(pixels [i], cell);
					} else {
						pixels [i] = cell;
					}
				}
					
			}
	}

	private Color32 AddColor(Color32 bg, Color32 fg)
	{
		float bg_opacity = bg.a / 255.0f;
		float fg_opacity = fg.a / 255.0f;

		// Standard "over" blending of fg onto bg: result alpha is 1-(1-fa)(1-ba), and the colours
		// are weighted by fa and ba(1-fa), both divided by it. For example, fg alpha 0.5 over
		// opaque bg gives alpha 1 and weights 0.5 and 0.5.
		float opacity = 1.0f - (1.0f - fg_opacity) * (1.0f - bg_opacity);
		float r_ratio = fg_opacity / opacity;
		float g_ratio = bg_opacity * (1.0f - fg_opacity) / opacity;

		byte r = (byte)(fg.r * r_ratio + bg.r * g_ratio);
		byte g = (byte)(fg.g * r_ratio + bg.g * g_ratio);
		byte b = (byte)(fg.b * r_ratio + bg.b * g_ratio);

		return new Color32(r, g, b, (byte)(opacity * 255.0f));
	}
}
