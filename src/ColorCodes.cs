using System.Collections.Generic;
using UnityEngine;

public class ColorCodes
{
	public static int adk = 0;

	public static int adl = 1;

	public static ColorCodes aa = new ColorCodes(), ab = new ColorCodes(), af = new ColorCodes(), ai = new ColorCodes(), ak = new ColorCodes(), an = new ColorCodes();

	public static ColorCodes adn = new ColorCodes(), ado = new ColorCodes(), adp = new ColorCodes(), adq = new ColorCodes(), adr = new ColorCodes(), ads = new ColorCodes(), adu = new ColorCodes(), adw = new ColorCodes(), adz = new ColorCodes(), aei = new ColorCodes(), aej = new ColorCodes();

	private const int GlyphWidth = 6;

	private const int Height = 12;

	public int s(string text)
	{
		return text.Length * GlyphWidth;
	}

	public void h(Canvas canvas, string text, int x, int y, int align)
	{
		int w = this.s(text);
		x -= align == 2 ? w / 2 : align == 1 ? w : 0;
		GUI.Label(new Rect(x + canvas.d(), y + canvas.e(), w, Height), text);
	}

	public void l(Canvas canvas, string text, int x, int y, int align, ColorCodes border)
	{
		border.h(canvas, text, x - 1, y, align);
		border.h(canvas, text, x + 1, y, align);
		border.h(canvas, text, x, y - 1, align);
		border.h(canvas, text, x, y + 1, align);
		this.h(canvas, text, x, y, align);
	}

	public string[] q(string text, int width)
	{
		List<string> lines = new List<string>();
		foreach (string paragraph in text.Split('\n'))
		{
			string line = string.Empty;
			foreach (string word in paragraph.Split(' '))
			{
				string next = line.Length == 0 ? word : line + " " + word;
				if (line.Length > 0 && this.s(next) > width)
				{
					lines.Add(line);
					next = word;
				}
				while (this.s(next) > width && next.Length > 1)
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
