using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts afresh on the example's levels and plays frames through the player loop.
/// </summary>
public abstract class GameTest
{
	protected MorphyController controller;
	protected GameObject menu, win, lose;
	
	protected GameTest()
	{
		PlayerLoop.Reset();
		Levels.Register();
	}
	
	protected static GameLogger Logger => GameLogger.GetInstance();
	protected GameObject Form => controller.controlledMorphy;
	protected CharacterBody Body => Form.GetComponent<CharacterBody>();
	
	protected static void Play(int frames)
	{
		for(int i = 0; i < frames; i++)
			PlayerLoop.Frame();
	}
	
	protected static void Click(string name)
	{
		GameObject.Find(name).SendMessage("OnMouseUpAsButton");
	}
	
	/// <summary>
	/// Loads level1 and plays until the player stands on the ground; the panels are taken before
	/// GameLogger hides them.
	/// </summary>
	protected void StartLevel1()
	{
		Application.LoadLevel("level1");
		menu = GameObject.Find("Menu");
		win = GameObject.Find("Win");
		lose = GameObject.Find("Lose");
		Play(3);
		controller = GameObject.FindObjectOfType(typeof(MorphyController)) as MorphyController;
	}
	
	protected static void AssertNear(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", was " + actual);
	}
}
