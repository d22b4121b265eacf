using System.Collections.Generic;

public class GameConfig
{
	public const int an = 24;

	public static int ba;

	public static sbyte bc;

	public static sbyte bd;

	public static sbyte be;

	public static sbyte bg;

	public static sbyte bh;

	public static sbyte bls;

	public static int bi;

	public static string ay;

	public static bool ax;

	public static int blo;

	public static int blp;

	public static int blq;

	public static int blr;

	public static int[] blu;

	public static int[] blv;

	public static EffectList bk = new EffectList();

	public static EffectList bl = new EffectList();

	public static EffectList bm = new EffectList();

	public static string[] bn;

	public static int[][] cl;

	public static int[][][] cm;

	public static ByteBlock cn;

	private static ByteBlock tiles;

	public static void v(int id)
	{
		sbyte[] data = StringUtil.LoadBytes("map" + id);
		if (data == null)
		{
			throw new KeyNotFoundException();
		}
		blo = data[0];
		blp = data[1];
		blu = new int[blo * blp];
		for (int i = 0; i < blu.Length; i++)
		{
			blu[i] = data[i + 2] & 0xFF;
		}
		blv = new int[blu.Length];
	}

	public static void af()
	{
		blq = blo * an;
		blr = blp * an;
		if (blu == null)
		{
			return;
		}
		blv = new int[blu.Length];
		if (cl == null || bls < 0 || bls >= cl.Length)
		{
			return;
		}
		for (int i = 0; i < blu.Length; i++)
		{
			for (int j = 0; j < cl[bls].Length; j++)
			{
				foreach (int tile in cm[bls][j])
				{
					if ((tile & 0xFF) == blu[i])
					{
						blv[i] |= cl[bls][j];
					}
				}
			}
		}
	}

	public static void l(int tileset)
	{
		tiles = UiManager.bl("t" + tileset + ".png");
		cn = UiManager.bl("c" + tileset + ".png");
	}

	public static int y(int x, int y)
	{
		int tx = x / an;
		int ty = y / an;
		if (blv == null || x < 0 || y < 0 || tx >= blo || ty >= blp)
		{
			return 0;
		}
		return blv[ty * blo + tx];
	}

	public static bool z(int x, int y, int type)
	{
		return (GameConfig.y(x, y) & type) == type;
	}

	public static bs c(int id)
	{
		for (int i = 0; i < bl.c(); i++)
		{
			bs template = (bs)bl.Get(i);
			if (template.id == id)
			{
				return template;
			}
		}
		return null;
	}

	public static bool i(int id)
	{
		bs template = c(id);
		return template != null && template.tileX.Length == 0;
	}

	public static bool b()
	{
		return bd == 2;
	}

	public static bool m()
	{
		return bd == 1;
	}

	public static bool d()
	{
		return bd == 3;
	}

	public static void s(Canvas a)
	{
		DrawTiles(a, true);
	}

	public static void u(Canvas a)
	{
		DrawTiles(a, false);
	}

	private static void DrawTiles(Canvas a, bool solid)
	{
		if (blu == null || blv == null || blv.Length != blu.Length)
		{
			return;
		}
		int x1 = System.Math.Min(blo, (WorldScene.CameraX + UiManager.bnk) / an + 1);
		int y1 = System.Math.Min(blp, (WorldScene.CameraY + UiManager.bnl) / an + 1);
		for (int ty = System.Math.Max(0, WorldScene.CameraY / an); ty < y1; ty++)
		{
			for (int tx = System.Math.Max(0, WorldScene.CameraX / an); tx < x1; tx++)
			{
				int i = ty * blo + tx;
				if (blu[i] != 0 && (blv[i] != 0) == solid)
				{
					a.x(tiles, 0, (blu[i] - 1) * an, an, an, 0, tx * an, ty * an, 0);
				}
			}
		}
	}
}
