using UnityEngine;

/// <summary>
/// Script of the LoadingScreen scene. ApplicationManager.OnFadeComplete names the real target in
/// Scenes.currentScene and loads this scene first, so the scene left is unloaded before the
/// target is built.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevel(Scenes.currentScene);
	}
}
