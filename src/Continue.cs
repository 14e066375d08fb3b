using UnityEngine;

public class Continue : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Clicking toggles pause: GAME pushes MENU, and MENU pops back to GAME.
	/// </summary>
	void OnMouseUpAsButton()
	{
		GameLogger.GetInstance().PauseGame();
	}
}
