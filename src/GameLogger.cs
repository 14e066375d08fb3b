/*
 * Persistent singleton that tracks game state as a stack of GameState values, with the top entry
 * as the current state and NONE when the stack is empty. Pause, win and lose push states; pause
 * toggles back with a pop. Each frame it shows only the Menu, Lose or Win tagged object that
 * matches the current state. EndLevel empties the stack and asks SceneLoader to load the
 * stage-select scene.
 */
using UnityEngine;
using System.Collections;

public class GameLogger : MonoBehaviour 
{
	public static string stageSelect = "level_select";
	private static GameLogger instance;
	private static GameObject container;
	/// <summary>
	/// Holds boxed GameState values; Pop and Peek cast them back.
	/// </summary>
	Stack stateStack = new Stack();
	GameObject winObject;
	GameObject loseObject;
	GameObject pauseObject;
	public int level = 0;

	public static GameLogger GetInstance()
	{
		// Reuses a GameLogger already in the scene, else builds one on a new object. Either way it
		// survives scene loads.
		if(!instance)
		{	
			instance = FindObjectOfType(typeof(GameLogger)) as GameLogger;			
			DontDestroyOnLoad(instance);
		}
		
		if(!instance)
		{
			container = new GameObject();
			container.name = "GameLogger";
			instance = container.AddComponent(typeof(GameLogger)) as GameLogger;
			DontDestroyOnLoad(container);
		}
		
		return instance;
	}

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetButtonUp("Pause"))
			PauseGame();
		
		if(GetCurrentState() != GameState.NONE)
		{
			// FindGameObjectWithTag finds only active objects, so the reference is cached before
			// the object is hidden; otherwise it could never be shown again.
			if(!pauseObject)
				pauseObject = GameObject.FindGameObjectWithTag("Menu");
			if(pauseObject)
			{
				if(GetCurrentState() == GameState.MENU)
					pauseObject.SetActive(true);
				else
					pauseObject.SetActive(false);
			}
			
			if(!loseObject)
				loseObject = GameObject.FindGameObjectWithTag("Lose");
			if(loseObject)
			{
				if(GetCurrentState() == GameState.LOSE)
					loseObject.SetActive(true);
				else
					loseObject.SetActive(false);
			}
			
			if(!winObject)
				winObject = GameObject.FindGameObjectWithTag("Win");
			if(winObject)
			{
				if(GetCurrentState() == GameState.WIN)
					winObject.SetActive(true);
				else
					winObject.SetActive(false);
			}
		}
	}
	
	public void PauseGame()
	{
		// Only GAME and MENU toggle; pausing is ignored in WIN, LOSE and NONE.
		if(GetCurrentState() == GameState.GAME)
		{
			Push(GameState.MENU);
		}
		else if(GetCurrentState() == GameState.MENU)
		{
			Pop();
		}
	}
	
	public void WinGame()
	{
		Push(GameState.WIN);
	}
	
	public void LoseGame()
	{
		Push(GameState.LOSE);
	}
	
	public void EndLevel()
	{
		// Stack.Pop throws on an empty stack, so the loop checks Count before each pop.
		while(stateStack.Count > 0)
			Pop();
		
		DungeonCamera dungCam = Camera.main.gameObject.GetComponent(typeof(DungeonCamera)) as DungeonCamera;
		
		if(dungCam)
			dungCam.target = null;
		
		SceneLoader.GetInstance().LoadLevel(stageSelect);
	}
	
	public void Push(GameState state)
	{
		stateStack.Push(state);
	}
	
	public GameState Pop()
	{
		return (GameState)stateStack.Pop();
	}
	
	public GameState GetCurrentState()
	{
		if(stateStack.Count > 0)
		     return (GameState)stateStack.Peek();
		else
			return GameState.NONE;
	}
}
