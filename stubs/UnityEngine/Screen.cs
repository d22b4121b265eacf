// Stand-in for the Unity engine's Screen: the host's window, as high as the game's canvas.
namespace UnityEngine
{
	public static class Screen
	{
		public static int height
		{
			get { return 480; }
		}
	}
}
