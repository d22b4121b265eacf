/*
 * Draws images and rectangles through Unity's GUI, shifting positions by an accumulated
 * translation and skipping anything that misses the clip rectangle. DrawImage and AnimationSprite
 * frames go through DrawRegion, which applies anchor bits and the transform first.
 */
using UnityEngine;

public class Canvas
{
	public static int anchorHCenter = 1;

	public static int anchorVCenter = 2;

	public static int anchorBottom = 32;

	public static int zoomLevel = 1;

	public static int afq;

	private int translateX;

	private int translateY;

	private Rect clip = new Rect(0, 0, UiManager.screenWidth, UiManager.screenHeight);

	public static int GetImageWidth(ByteBlock img)
	{
		return img == null ? 0 : img.texture.width;
	}

	public static int GetImageHeight(ByteBlock img)
	{
		return img == null ? 0 : img.texture.height;
	}

	public int GetTranslateX()
	{
		return this.translateX;
	}

	public int GetTranslateY()
	{
		return this.translateY;
	}

	public void Translate(int x, int y)
	{
		this.translateX += x;
		this.translateY += y;
	}

	/// <summary>
	/// The clip is kept in translated coordinates, so a later Translate does not move it.
	/// </summary>
	public void SetClip(int x, int y, int w, int h)
	{
		this.clip = new Rect(x + this.translateX, y + this.translateY, w, h);
	}

	public void SetColor(int rgb)
	{
	}

	public void FillRect(int x, int y, int w, int h)
	{
		Rect r = new Rect(x + this.translateX, y + this.translateY, w, h);
		if (this.Visible(r))
		{
			GUI.DrawTexture(r, null);
		}
	}

	public void FillRoundRect(int x, int y, int w, int h, int arcW, int arcH)
	{
		this.FillRect(x, y, w, h);
	}

	public void DrawImage(ByteBlock img, int x, int y, int anchor)
	{
		this.DrawRegion(img, 0, 0, GetImageWidth(img), GetImageHeight(img), 0, x, y, anchor);
	}

	public void DrawImageStretched(ByteBlock img, int x, int y, int w, int h)
	{
		Rect r = new Rect(x + this.translateX, y + this.translateY, w, h);
		if (img != null && this.Visible(r))
		{
			GUI.DrawTexture(r, img.texture);
		}
	}

	public void DrawRegion(ByteBlock img, int sx, int sy, int w, int h, int transform, int x, int y, int anchor)
	{
		if (img == null)
		{
			return;
		}
		int dw = transform >= 4 ? h : w;
		int dh = transform >= 4 ? w : h;
		// Bit 1 centres horizontally and bit 8 puts the right edge at x; e.g. a 40-wide region at
		// x=100 centred starts at 80.
		x += this.translateX - ((anchor & anchorHCenter) != 0 ? dw / 2 : (anchor & 8) != 0 ? dw : 0);
		// Vertically, bit 2 centres and bit 32 puts the bottom edge at y; other anchors keep the
		// top-left corner.
		y += this.translateY - ((anchor & anchorVCenter) != 0 ? dh / 2 : (anchor & anchorBottom) != 0 ? dh : 0);
		Rect r = transform == 2 ? new Rect(x + dw, y, -dw, dh) : new Rect(x, y, dw, dh);
		if (this.Visible(new Rect(x, y, dw, dh)))
		{
			float tw = GetImageWidth(img), th = GetImageHeight(img);
			// Texture coordinates start at the bottom, so source row sy maps to 1-(sy+h)/th; e.g.
			// sy=0, h=16 on a 64-high image samples 0.75 to 1.
			GUI.DrawTextureWithTexCoords(r, img.texture, new Rect(sx / tw, 1 - (sy + h) / th, w / tw, h / th));
		}
	}

	private bool Visible(Rect r)
	{
		return r.x < this.clip.x + this.clip.width && r.x + r.width > this.clip.x && r.y < this.clip.y + this.clip.height && r.y + r.height > this.clip.y;
	}
}
