// Plain stand-in for the Unity engine's UI image: only whether it is shown.
namespace UnityEngine.UI
{
	public class Image : Behaviour { }
}
