// Stands in for SpriteText, the text mesh component of the EZ GUI package: it keeps the text it is
// given, and the renderer beside it is what hides or fades it.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";

	public string Text
	{
		get { return text; }
		set { text = value; }
	}
}
