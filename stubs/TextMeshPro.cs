// Stand-in for TextMesh Pro (namespace TMPro): a text component that keeps its text; nothing is drawn.
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour
	{
		public string text;
	}
}
