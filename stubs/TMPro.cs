// Stand-in for TextMesh Pro (TMPro): a text component that holds its text, colour and font size.
// Nothing is drawn.
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : MonoBehaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public float fontSize = 36.0f;
	}

	public class TextMeshPro : TMP_Text
	{
	}
}
