// Stand-in for the Unity engine's UI text: it holds the string the scripts set, for the host to read.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
