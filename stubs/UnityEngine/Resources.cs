// Stand-in for the Unity engine's Resources: it holds no assets, so a load by name finds none and there is nothing to unload.
namespace UnityEngine
{
	public static class Resources
	{
		public static T Load<T>(string path) where T : class
		{
			return null;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}
}
