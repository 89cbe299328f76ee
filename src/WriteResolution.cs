/*
 * Writes the screen size, as width X height, into the attached GUIText every frame.
 */
using UnityEngine;

public class WriteResolution : MonoBehaviour
{
	

	void Update ()
	{
	    guiText.text = Screen.width.ToString()+ " X "+Screen.height.ToString();
	}
}
