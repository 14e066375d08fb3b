using UnityEngine;

public class LoadLevel1 : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Touching both singletons here creates them before any click needs them.
		GameLogger.GetInstance();
		SceneLoader.GetInstance();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnMouseUpAsButton()
	{
		// Level 1 only needs level >= 0, which the default of 0 already meets.
		if(GameLogger.GetInstance().level >= 0)
		{
			SceneLoader.GetInstance().LoadLevel("level1");
			GameLogger.GetInstance().Push(GameState.GAME);
			enabled = false;
		}
	}
}
