/*
 * Drives TextScroller one frame at a time through its static scrollOffset, pauseTicks and
 * isWrapping. It also checks SuffixMapper on short texts. Task names and details, from a 40
 * message or the TaskData constructor, are checked to wrap to PanelWindow.panelWidth - 20 without
 * losing words. Reset and TestWire.Start come first because the scroller state is static and
 * carries over between draws and tests.
 */
using Xunit;

// The text helpers: the scrolling caption, the trailing-pair mapper and the task texts wrapped to the panel's width.
public class TextTests
{
	/// <summary>
	/// Each call is one frame of the scroller over a 60 px wide box at (10, 10).
	/// </summary>
	private static void Draw(Canvas canvas, string text, int times)
	{
		for (int i = 0; i < times; i++)
		{
			TextScroller.DrawScrollingText(canvas, text, 10, 10, 60, 12, ColorCodes.defaultFont);
		}
	}

	[Fact]
	public void WideCaptionPausesScrollsAndComesBackFromTheRight()
	{
		TestWire.Start();
		TextScroller.Reset();
		Canvas canvas = new Canvas();
		string text = new string('x', 20);   // 120 px in a 60 px box
		// A new caption rests at offset 0 for 50 frames. Frame 51 moves it to 1, and each later
		// frame moves it one pixel.
		Draw(canvas, text, 50);
		Assert.Equal(0, TextScroller.scrollOffset);
		Draw(canvas, text, 1);
		Assert.Equal(1, TextScroller.scrollOffset);
		Draw(canvas, text, 118);
		Assert.Equal(119, TextScroller.scrollOffset);
		// From 119 the next frame passes the end and jumps to -30, half the 60 px box. It then
		// rises 15 per frame back to 0.
		Draw(canvas, text, 1);   // past its end: it comes back in from the right
		Assert.Equal(-30, TextScroller.scrollOffset);
		Assert.True(TextScroller.isWrapping);
		Draw(canvas, text, 1);
		Assert.Equal(-15, TextScroller.scrollOffset);
		Draw(canvas, text, 1);
		Assert.Equal(0, TextScroller.scrollOffset);
		// Back at 0 it pauses again with isWrapping cleared, and after the pause it steps to 1.
		Draw(canvas, text, 49);   // rests at the start, then scrolls again
		Assert.False(TextScroller.isWrapping);
		Draw(canvas, text, 51);
		Assert.Equal(1, TextScroller.scrollOffset);
	}

	[Fact]
	public void NarrowCaptionStaysAndNewCaptionRestarts()
	{
		TestWire.Start();
		TextScroller.Reset();
		Canvas canvas = new Canvas();
		// A caption narrower than the box never moves, however many frames are drawn.
		Draw(canvas, "short", 200);
		Assert.Equal(0, TextScroller.scrollOffset);
		string wide = new string('y', 30);
		Draw(canvas, wide, 60);
		// Thirty y's overflow the box, so 60 frames give 50 paused frames and then 10 steps,
		// ending at offset 10.
		Assert.Equal(10, TextScroller.scrollOffset);
		Draw(canvas, new string('z', 30), 1);
		// A different text resets the offset to 0 and restarts the pause, which counts 1 after
		// this first frame.
		Assert.Equal(0, TextScroller.scrollOffset);
		Assert.Equal(1, TextScroller.pauseTicks);
	}

	// The pairs it maps are hidden strings (empty today), so no ending matches; short texts come back as given.
	[Fact]
	public void SuffixMapperKeepsTextsNoPairMatches()
	{
		Assert.Equal(string.Empty, SuffixMapper.MapTrailingPair(string.Empty));
		Assert.Equal("a", SuffixMapper.MapTrailingPair("a"));
		Assert.Equal("thanh", SuffixMapper.MapTrailingPair("thanh"));
	}

	/// <summary>
	/// Every line must fit the width. Joining the lines with spaces must give back the text with
	/// its newlines as spaces, so no word is lost or reordered.
	/// </summary>
	private static void AssertWrapped(string text, string[] lines, int width)
	{
		foreach (string line in lines)
		{
			Assert.True(ColorCodes.af.GetWidth(line) <= width, line);
		}
		Assert.Equal(text.Replace("\n", " "), string.Join(" ", lines));
	}

	[Fact]
	public void TaskMessageWrapsNameAndDetailToPanel()
	{
		TestWire.Start();
		PlayerCharacter.k().taskMaint = null;
		// The literal backslash-n is expected to become a line break, which leaves "Then come
		// back" alone on the last detail line.
		string detail = "Walk to the village gate and talk to the guard standing there\\nThen come back";
		TestWire.Hand(40, w =>
		{
			w.WriteShort(7); w.WriteByte(2); w.WriteString("Find the old man by the well"); w.WriteString(detail);
			w.WriteByte(1); w.WriteString("Gate"); w.WriteByte(3); w.WriteShort(11); w.WriteString("talk");
			w.WriteShort(0); w.WriteShort(4);
		});
		TaskData task = PlayerCharacter.k().taskMaint;
		Assert.NotNull(task);
		int width = PanelWindow.panelWidth - 20;
		AssertWrapped("Find the old man by the well", task.names, width);
		Assert.Equal(2, task.names.Length);
		AssertWrapped("Walk to the village gate and talk to the guard standing there\nThen come back", task.details, width);
		Assert.Equal("Then come back", task.details[task.details.Length - 1]);
		// The final short written, 4, is expected as the first count.
		Assert.Equal(4, task.counts[0]);
	}

	[Fact]
	public void WrappingSplitsOnlyWordsWiderThanTheLine()
	{
		int width = PanelWindow.panelWidth - 20;
		string word = new string('w', 60);
		TaskData task = new TaskData(1, 0, "go " + word + " now", string.Empty, new string[0], new short[0], 0, new string[0]);
		// A 60-character word wider than the line is cut into pieces of 25, 25 and 10. "go" stays
		// alone because the word does not fit after it, and the 10-character tail shares its line
		// with "now".
		Assert.Equal(new[] { "go", new string('w', 25), new string('w', 25), new string('w', 10) + " now" }, task.names);
		foreach (string line in task.names)
		{
			Assert.True(ColorCodes.ab.GetWidth(line) <= width);
		}
		// Empty details still give one empty line.
		Assert.Equal(new[] { string.Empty }, task.details);
	}
}
