// Stand-in for TextMesh Pro's UI text (TMPro.TextMeshProUGUI): its text and layout settings as plain state.
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions { TopLeft = 257, Top = 258, TopRight = 260, Left = 513, Center = 514, Right = 516, BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, Midline = 4610 }

	public class TMP_Text : MaskableGraphic
	{
		public string text = "";
		public float fontSize = 36f;
		public float fontSizeMin = 18f;
		public float fontSizeMax = 72f;
		public bool enableAutoSizing;
		public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
		public float lineSpacing;
	}

	public class TextMeshProUGUI : TMP_Text { }
}
