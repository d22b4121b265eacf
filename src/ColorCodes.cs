/*
 * Draws text with GUI.Label, measuring every character as 6 pixels wide on 12-pixel lines; the
 * many static instances behave alike, since the class holds no per-instance state. WrapText breaks
 * text into lines that fit a pixel width, splitting first on newlines, then on spaces.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorCodes
{
	public static int alignLeft = 0;

	public static int alignRight = 1;

	public static ColorCodes defaultFont = new ColorCodes(), ab = new ColorCodes(), af = new ColorCodes(), skillDescriptionFont = new ColorCodes(), outlineFont = new ColorCodes(), clanMemberFont = new ColorCodes();

	public static ColorCodes adn = new ColorCodes(), moneyGainFont = new ColorCodes(), adp = new ColorCodes(), criticalDamageFont = new ColorCodes(), noDamageFont = new ColorCodes(), damageFont = new ColorCodes(), selfNoDamageFont = new ColorCodes(), hpChangeFont = new ColorCodes(), mpChangeFont = new ColorCodes(), combineInfoFont = new ColorCodes(), aej = new ColorCodes();

	private const int GlyphWidth = 6;

	private const int Height = 12;

	public int GetWidth(string text)
	{
		return text.Length * GlyphWidth;
	}

	public void DrawString(Canvas canvas, string text, int x, int y, int align)
	{
		int w = this.GetWidth(text);
		// Align 2 centres and 1 right-aligns; e.g. "hello" is 30 wide, so centred at x=100 it
		// starts at 85.
		x -= align == 2 ? w / 2 : align == 1 ? w : 0;
		GUI.Label(new Rect(x + canvas.GetTranslateX(), y + canvas.GetTranslateY(), w, Height), text);
	}

	public void DrawOutlined(Canvas canvas, string text, int x, int y, int align, ColorCodes border)
	{
		// The border font is drawn four times, one pixel off in each direction, before the main
		// text goes on top.
		border.DrawString(canvas, text, x - 1, y, align);
		border.DrawString(canvas, text, x + 1, y, align);
		border.DrawString(canvas, text, x, y - 1, align);
		border.DrawString(canvas, text, x, y + 1, align);
		this.DrawString(canvas, text, x, y, align);
	}

	public string[] WrapText(string text, int width)
	{
		List<string> lines = new List<string>();
		foreach (string paragraph in text.Split('\n'))
		{
			string line = string.Empty;
			foreach (string word in paragraph.Split(' '))
			{
				string next = line.Length == 0 ? word : line + " " + word;
				if (line.Length > 0 && this.GetWidth(next) > width)
				{
					lines.Add(line);
					next = word;
				}
				// A word wider than the line is cut into pieces of width/6 characters, at least
				// one; e.g. width 30 splits a 12-letter word into 5, 5 and 2.
				while (this.GetWidth(next) > width && next.Length > 1)
				{
					int fit = System.Math.Max(1, width / GlyphWidth);
					lines.Add(next.Substring(0, fit));
					next = next.Substring(fit);
				}
				line = next;
			}
			lines.Add(line);
		}
		return lines.ToArray();
	}
}
