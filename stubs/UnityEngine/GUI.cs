// Stand-in for the Unity engine's immediate-mode drawing: it draws nothing.
namespace UnityEngine
{
	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture2D image)
		{
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture2D image, Rect texCoords)
		{
		}

		public static void Label(Rect position, string text)
		{
		}
	}
}
