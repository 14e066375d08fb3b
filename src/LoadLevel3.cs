using UnityEngine;

public class LoadLevel3 : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnMouseUpAsButton()
	{
		// A level-2 goal sets level to 2, which opens level 3.
		if(GameLogger.GetInstance().level >= 2)
		{
			SceneLoader.GetInstance().LoadLevel("level3");
			GameLogger.GetInstance().Push(GameState.GAME);
			enabled = false;
		}
	}
}
