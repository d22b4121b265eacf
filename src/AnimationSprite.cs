/// <summary>
/// Draws one frame of a vertical strip: frame n is the band starting n times frameHeight down, as
/// wide as the whole image.
/// </summary>
public class AnimationSprite
{
	public ByteBlock imgFrame;

	public int nFrame;

	public int frameHeight;

	public AnimationSprite(ByteBlock img, int nFrame, int frameHeight)
	{
		this.imgFrame = img;
		this.nFrame = nFrame;
		this.frameHeight = frameHeight;
	}

	public void DrawFrame(int frame, int x, int y, int trans, int anchor, Canvas canvas)
	{
		canvas.DrawRegion(this.imgFrame, 0, frame * this.frameHeight, Canvas.GetImageWidth(this.imgFrame), this.frameHeight, trans, x, y, anchor);
	}
}
