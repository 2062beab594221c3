using UnityEngine;

/// <summary>
/// Script of the loading scene (build index 21): opens the scene that MainMenuScript.LevelToLoad
/// names, 0 for the main menu and N for level N.
/// </summary>
public class LoadingScript : MonoBehaviour {

	void Start () 
	{
		Application.LoadLevel(MainMenuScript.LevelToLoad);
	}
}
