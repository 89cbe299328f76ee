using UnityEngine;

/// <summary>
/// Script of the LoadingScreen scene, which ApplicationManager.OnFadeComplete loads on the way to
/// the scene it names in Scenes.currentScene: this loads that scene.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevel(Scenes.currentScene);
	}
}
