using UnityEngine;

public class Canvas
{
	public static int aen = 1;

	public static int aeo = 2;

	public static int aes = 32;

	public static int afd = 1;

	public static int afq;

	private int tx;

	private int ty;

	private Rect clip = new Rect(0, 0, UiManager.screenWidth, UiManager.screenHeight);

	public static int ap(ByteBlock a)
	{
		return a == null ? 0 : a.texture.width;
	}

	public static int aq(ByteBlock a)
	{
		return a == null ? 0 : a.texture.height;
	}

	public int d()
	{
		return this.tx;
	}

	public int e()
	{
		return this.ty;
	}

	public void b(int x, int y)
	{
		this.tx += x;
		this.ty += y;
	}

	public void f(int x, int y, int w, int h)
	{
		this.clip = new Rect(x + this.tx, y + this.ty, w, h);
	}

	public void q(int rgb)
	{
	}

	public void p(int x, int y, int w, int h)
	{
		Rect r = new Rect(x + this.tx, y + this.ty, w, h);
		if (this.Visible(r))
		{
			GUI.DrawTexture(r, null);
		}
	}

	public void az(int x, int y, int w, int h, int arcW, int arcH)
	{
		this.p(x, y, w, h);
	}

	public void af(ByteBlock img, int x, int y, int anchor)
	{
		this.x(img, 0, 0, ap(img), aq(img), 0, x, y, anchor);
	}

	public void au(ByteBlock img, int x, int y, int w, int h)
	{
		Rect r = new Rect(x + this.tx, y + this.ty, w, h);
		if (img != null && this.Visible(r))
		{
			GUI.DrawTexture(r, img.texture);
		}
	}

	public void x(ByteBlock img, int sx, int sy, int w, int h, int transform, int x, int y, int anchor)
	{
		if (img == null)
		{
			return;
		}
		int dw = transform >= 4 ? h : w;
		int dh = transform >= 4 ? w : h;
		x += this.tx - ((anchor & aen) != 0 ? dw / 2 : (anchor & 8) != 0 ? dw : 0);
		y += this.ty - ((anchor & aeo) != 0 ? dh / 2 : (anchor & aes) != 0 ? dh : 0);
		Rect r = transform == 2 ? new Rect(x + dw, y, -dw, dh) : new Rect(x, y, dw, dh);
		if (this.Visible(new Rect(x, y, dw, dh)))
		{
			float tw = ap(img), th = aq(img);
			GUI.DrawTextureWithTexCoords(r, img.texture, new Rect(sx / tw, 1 - (sy + h) / th, w / tw, h / th));
		}
	}

	private bool Visible(Rect r)
	{
		return r.x < this.clip.x + this.clip.width && r.x + r.width > this.clip.x && r.y < this.clip.y + this.clip.height && r.y + r.height > this.clip.y;
	}
}
