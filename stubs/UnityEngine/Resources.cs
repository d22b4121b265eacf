// Stand-in for the Unity engine's Resources: it holds no assets, so there is nothing to unload.
namespace UnityEngine
{
	public static class Resources
	{
		public static void UnloadUnusedAssets()
		{
		}
	}
}
