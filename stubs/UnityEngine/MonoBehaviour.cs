// Stand-in for the Unity engine's MonoBehaviour: the base of the class the engine calls (Start, Update, OnGUI).
namespace UnityEngine
{
	public class MonoBehaviour
	{
	}
}
