/*
 * Level-select button for level2. It shows its lock image until GameLogger.level reaches 1. A
 * click then loads the scene, pushes GAME and disables the button.
 */
using UnityEngine;

public class LoadLevel2 : MonoBehaviour 
{
	public GameObject lockImage;
	
	// Use this for initialization
	void Start () 
	{
		GameLogger.GetInstance();
		SceneLoader.GetInstance();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GameLogger.GetInstance().level >= 1)
		{
			lockImage.SetActive(false);
		}
		else
		{
			lockImage.SetActive(true);
		}
	}
	
	void OnMouseUpAsButton()
	{
		if(GameLogger.GetInstance().level >= 1)
		{
			SceneLoader.GetInstance().LoadLevel("level2");
			GameLogger.GetInstance().Push(GameState.GAME);
			enabled = false;
		}
	}
}
