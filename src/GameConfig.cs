/*
 * Static state of the current map: its tile grid, per-cell type flags and tileset images.
 * LoadSavedMap fills the grid from stored bytes, BuildTileTypes sets the pixel size and derives
 * each cell's flags from the tileset's type tables, and GetTileTypeAt answers lookups by pixel.
 * DrawSolidTiles and DrawNonSolidTiles draw only on-screen cells, split by whether a cell has any
 * type flag.
 */
using System.Collections.Generic;

public class GameConfig
{
	public const int TileSize = 24;

	public static int ba;

	public static sbyte bc;

	public static sbyte bgType;

	public static sbyte be;

	public static sbyte bg;

	public static sbyte bh;

	public static sbyte tilesetId;

	public static int bi;

	public static string mapName;

	public static bool ax;

	public static int widthInTiles;

	public static int heightInTiles;

	public static int pixelWidth;

	public static int pixelHeight;

	public static int[] mapTiles;

	public static int[] tileTypes;

	public static EffectList townPortals = new EffectList();

	public static EffectList backgroundTemplates = new EffectList();

	public static EffectList backgroundItems = new EffectList();

	public static string[] bn;

	public static int[][] tileTypeFlags;

	public static int[][][] tileIdsByType;

	public static ByteBlock parallaxImage;

	private static ByteBlock tiles;

	public static void LoadSavedMap(int id)
	{
		sbyte[] data = StringUtil.LoadBytes("map" + id);
		if (data == null)
		{
			throw new KeyNotFoundException();
		}
		// Width and height in tiles come from the first two bytes, then one tile id per byte,
		// masked to 0–255, row by row.
		widthInTiles = data[0];
		heightInTiles = data[1];
		mapTiles = new int[widthInTiles * heightInTiles];
		for (int i = 0; i < mapTiles.Length; i++)
		{
			mapTiles[i] = data[i + 2] & 0xFF;
		}
		// Types stay zero until BuildTileTypes recomputes them, so every cell draws as non-solid.
		tileTypes = new int[mapTiles.Length];
	}

	public static void BuildTileTypes()
	{
		pixelWidth = widthInTiles * TileSize;
		pixelHeight = heightInTiles * TileSize;
		if (mapTiles == null)
		{
			return;
		}
		tileTypes = new int[mapTiles.Length];
		if (tileTypeFlags == null || tilesetId < 0 || tilesetId >= tileTypeFlags.Length)
		{
			return;
		}
		for (int i = 0; i < mapTiles.Length; i++)
		{
			for (int j = 0; j < tileTypeFlags[tilesetId].Length; j++)
			{
				foreach (int tile in tileIdsByType[tilesetId][j])
				{
					// A cell ORs in the flag of each type whose id list holds its tile, comparing
					// low bytes; e.g. tile 5 listed under flags 2 and 4 gets 6.
					if ((tile & 0xFF) == mapTiles[i])
					{
						tileTypes[i] |= tileTypeFlags[tilesetId][j];
					}
				}
			}
		}
	}

	public static void LoadTilesetImages(int tileset)
	{
		tiles = UiManager.bl("t" + tileset + ".png");
		parallaxImage = UiManager.bl("c" + tileset + ".png");
	}

	public static int GetTileTypeAt(int x, int y)
	{
		int tx = x / TileSize;
		int ty = y / TileSize;
		// Negative x or y must be caught before dividing, since -5/24 is 0 in C#; off-map lookups
		// give type 0.
		if (tileTypes == null || x < 0 || y < 0 || tx >= widthInTiles || ty >= heightInTiles)
		{
			return 0;
		}
		return tileTypes[ty * widthInTiles + tx];
	}

	public static bool IsTileTypeAt(int x, int y, int type)
	{
		return (GameConfig.GetTileTypeAt(x, y) & type) == type;
	}

	public static BackgroundItem FindBackgroundTemplate(int id)
	{
		for (int i = 0; i < backgroundTemplates.c(); i++)
		{
			BackgroundItem template = (BackgroundItem)backgroundTemplates.Get(i);
			if (template.id == id)
			{
				return template;
			}
		}
		return null;
	}

	public static bool HasNoTilePositions(int id)
	{
		BackgroundItem template = FindBackgroundTemplate(id);
		// False both for an unknown id and for a template with tile positions.
		return template != null && template.tileX.Length == 0;
	}

	public static bool b()
	{
		return bgType == 2;
	}

	public static bool m()
	{
		return bgType == 1;
	}

	public static bool d()
	{
		return bgType == 3;
	}

	public static void DrawSolidTiles(Canvas canvas)
	{
		DrawTiles(canvas, true);
	}

	public static void DrawNonSolidTiles(Canvas canvas)
	{
		DrawTiles(canvas, false);
	}

	private static void DrawTiles(Canvas canvas, bool solid)
	{
		if (mapTiles == null || tileTypes == null || tileTypes.Length != mapTiles.Length)
		{
			return;
		}
		// Visible tile range plus one column and row, clipped to the map; e.g. camera x 30 on a
		// 240-wide screen covers columns 1 to 11.
		int x1 = System.Math.Min(widthInTiles, (WorldScene.CameraX + UiManager.screenWidth) / TileSize + 1);
		int y1 = System.Math.Min(heightInTiles, (WorldScene.CameraY + UiManager.screenHeight) / TileSize + 1);
		for (int ty = System.Math.Max(0, WorldScene.CameraY / TileSize); ty < y1; ty++)
		{
			for (int tx = System.Math.Max(0, WorldScene.CameraX / TileSize); tx < x1; tx++)
			{
				int i = ty * widthInTiles + tx;
				if (mapTiles[i] != 0 && (tileTypes[i] != 0) == solid)
				{
					// Tile id n is row n-1 of the tileset strip; id 0 is empty and skipped.
					canvas.DrawRegion(tiles, 0, (mapTiles[i] - 1) * TileSize, TileSize, TileSize, 0, tx * TileSize, ty * TileSize, 0);
				}
			}
		}
	}
}
