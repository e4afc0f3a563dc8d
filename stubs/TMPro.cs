// Stand-in for the UI text package: a text component holds its string; nothing is drawn.
namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.Behaviour
	{
		public string text;
	}
}
