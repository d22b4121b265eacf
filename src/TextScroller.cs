/*
 * Draws one line of text clipped to a box, centring it when it fits. When it does not fit, it runs
 * a marquee: a 50-call pause, a scroll of 1 pixel per call until the text has fully left, a fast
 * slide back into place and another pause. All state is static and keyed to the last string and
 * its measured width, so only one scrolling text is tracked at a time, and drawing a different
 * string restarts the cycle.
 */
using System;

public class TextScroller
{
    public static int scrollOffset;
    public static int pauseTicks;
    public static int textWidth;
    public static bool isWrapping = false;

    public static string lastText =string.Empty;
    /// <summary>
    /// Zeroes the scroll but keeps lastText and textWidth, so the next call with the same string
    /// starts over without the change check firing.
    /// </summary>
    public static void Reset()
    {
        scrollOffset = 0;
        pauseTicks = 0;
        isWrapping = false;
    }

    public static void DrawScrollingText(Canvas canvas, string s, int x, int y, int w, int h, ColorCodes font)
    {
        if (TextScroller.textWidth != font.GetWidth(s) || !TextScroller.lastText.Equals(s))
        {
            TextScroller.lastText = s;
            TextScroller.scrollOffset = 0;
            TextScroller.textWidth = font.GetWidth(s);
            TextScroller.isWrapping = false;
            TextScroller.pauseTicks = 0;
        }

        canvas.SetClip(x, y, w, h);
        if (TextScroller.textWidth > w)
            font.DrawString(canvas, s, x - (TextScroller.scrollOffset), y, 0);
        else
            font.DrawString(canvas, s, x + w / 2, y, 2);

        UiManager.ResetClip(canvas);
        if (TextScroller.textWidth > w)
        {
            if (!TextScroller.isWrapping)
            {
                TextScroller.pauseTicks++;
                if (TextScroller.pauseTicks > 50)
                {
                    TextScroller.scrollOffset++;
                    if (TextScroller.scrollOffset >= TextScroller.textWidth)
                    {
                        TextScroller.pauseTicks = 0;
                        // Restarting at -w + 30 places the text w - 30 pixels right of x. With w
                        // 100, the slide-back steps are 15, 22 and 33, reaching 0 in three calls.
                        TextScroller.scrollOffset = -w + 30;
                        TextScroller.isWrapping = true;
                    }
                }
            }
            else
            {
                if (TextScroller.scrollOffset < 0)
                {
                    int step = w + TextScroller.scrollOffset >> 1;
                    TextScroller.scrollOffset += step;
                }

                if (TextScroller.scrollOffset > 0)
                    TextScroller.scrollOffset = 0;
                if (TextScroller.scrollOffset == 0)
                {
                    ++TextScroller.pauseTicks;
                    if (TextScroller.pauseTicks == 50)
                    {
                        TextScroller.pauseTicks = 0;
                        TextScroller.isWrapping = false;
                    }
                }
            }
        }
    }
}
