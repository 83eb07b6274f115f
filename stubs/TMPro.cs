// Stand-in for TextMeshPro: text components that keep their text, colour and font size.
namespace TMPro
{
	public class TMP_Text : UnityEngine.UI.Graphic
	{
		public string text = "";
		public float fontSize = 36f;
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TextMeshPro : TMP_Text
	{
	}
}
