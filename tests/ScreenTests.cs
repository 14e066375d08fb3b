/*
 * Tests for level select, the scene transition, the game state stack and its panels. Each test
 * loads a scene directly or through StartLevel1, advances frames with Play, presses buttons with
 * Click, then checks Logger's current state, the loaded level name and which panels are active.
 * Logger and its level persist across scene loads, so a test can set level first and see locks
 * react a frame later.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Level select, the transition, the state stack and its panels.
/// </summary>
public class ScreenTests : GameTest
{
	[Fact]
	public void Level1IsAlwaysOpenAndAClickStartsTheTransitionInGame()
	{
		// Level1 has no lock, so the click pushes GAME and starts loading at once. The scene
		// itself only changes once 110 frames have been played.
		Application.LoadLevel("level_select");
		Click("Level1");
		Assert.Equal(GameState.GAME, Logger.GetCurrentState());
		Assert.True(SceneLoader.GetInstance().loading);
		Play(110);
		Assert.Equal("level1", Application.loadedLevelName);
	}
	
	[Theory]
	[InlineData("Level2", 1, "level2")]
	[InlineData("Level3", 2, "level3")]
	public void ALockedLevelIgnoresClicksUntilAGoalOpensIt(string button, int opensAt, string level)
	{
		Application.LoadLevel("level_select");
		GameObject lock2 = GameObject.Find("Lock2");
		Logger.level = opensAt-1;
		// Two frames let the locks react to the new level before clicking.
		Play(2);
		Click(button);
		Play(110);
		Assert.Equal(GameState.NONE, Logger.GetCurrentState());
		Assert.Equal("level_select", Application.loadedLevelName);
		Assert.Equal(opensAt == 1, lock2.activeSelf);
		
		Logger.level = opensAt;
		Play(1);
		Assert.False(lock2.activeSelf);
		Click(button);
		Play(110);
		Assert.Equal(level, Application.loadedLevelName);
	}
	
	[Fact]
	public void ANewLoaderPlaysAClipAndLoadsTheLevelBeforeItsFirstFrame()
	{
		Application.LoadLevel("level_select");
		// Called before the loader has run a single frame.
		SceneLoader.GetInstance().LoadLevel("level1", new AudioClip());
		Play(110);
		Assert.Equal("level1", Application.loadedLevelName);
	}
	
	[Fact]
	public void ALoggerPlacedInTheSceneIsKeptAcrossLoads()
	{
		// Created before any scene load, so the test checks that this instance is the Logger that
		// survives the load.
		GameLogger placed = new GameObject("GameLogger").AddComponent<GameLogger>();
		Assert.Same(placed, Logger);
		Logger.level = 2;
		Application.LoadLevel("level_select");
		Assert.Same(placed, Logger);
		Assert.Equal(2, Logger.level);
	}
	
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheLevelLoadsOnceClosedAtSlowTimeThenReopens(bool blackout)
	{
		Application.LoadLevel("level_select");
		SceneLoader loader = SceneLoader.GetInstance();
		// The opening transition must finish so that loading is false before a new load starts.
		Play(110);
		Assert.False(loader.loading);
		if(blackout)
			loader.LoadLevelBlackout("level1");
		else
			loader.LoadLevel("level1");
		Assert.Equal(blackout, loader.blackoutFade);
		
		// After 95 frames the old scene is still showing at time scale 0.2. Ten frames later
		// level1 is loaded and time scale is back to 1, while the reopening still runs.
		Play(95);
		Assert.Equal("level_select", Application.loadedLevelName);
		Assert.Equal(0.2f, Time.timeScale);
		Play(10);
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(loader.loading);
		Play(110);
		Assert.False(loader.loading);
		// Loaded once: a single level start pushed a single GAME.
		Logger.Pop();
		Assert.Equal(GameState.NONE, Logger.GetCurrentState());
	}
	
	[Fact]
	public void PauseTogglesMenuOnlyFromGameOrMenu()
	{
		StartLevel1();
		Assert.False(menu.activeSelf);
		Input.ReleaseButton("Pause");
		Play(1);
		Assert.Equal(GameState.MENU, Logger.GetCurrentState());
		Assert.True(menu.activeSelf);
		Click("Menu");
		Play(1);
		Assert.Equal(GameState.GAME, Logger.GetCurrentState());
		Assert.False(menu.activeSelf);
		
		// Pause is ignored while WIN or LOSE is on top.
		Logger.WinGame();
		Logger.PauseGame();
		Assert.Equal(GameState.WIN, Logger.GetCurrentState());
		Logger.LoseGame();
		Logger.PauseGame();
		Assert.Equal(GameState.LOSE, Logger.GetCurrentState());
	}
	
	[Fact]
	public void OnlyTheControlledFormEnteringTheGoalWins()
	{
		StartLevel1();
		Vector3 goal = GameObject.Find("Goal").transform.position;
		// A second form at the goal touches it through a zero Move, but it is not the controlled
		// form.
		GameObject other = Object.Instantiate(controller.morphyForms[0], goal, Quaternion.identity) as GameObject;
		other.GetComponent<CharacterController>().Move(Vector3.zero);
		Assert.Equal(GameState.GAME, Logger.GetCurrentState());
		Object.Destroy(other);
		
		Form.transform.position = goal;
		Play(2);
		Assert.Equal(GameState.WIN, Logger.GetCurrentState());
		Assert.True(win.activeSelf);
		// Winning raises level from 0 to 1.
		Assert.Equal(1, Logger.level);
	}
	
	[Fact]
	public void LoseShowsItsPanelAndFreezesTheBody()
	{
		StartLevel1();
		Form.transform.position = new Vector3(0, 5, 0);
		Logger.LoseGame();
		Play(10);
		Assert.Equal(GameState.LOSE, Logger.GetCurrentState());
		Assert.True(lose.activeSelf);
		// The body stays at height 5 over ten frames instead of falling.
		AssertNear(new Vector3(0, 5, 0), Form.transform.position);
	}
	
	[Fact]
	public void EndLevelEmptiesTheStackAndGoesBackToLevelSelect()
	{
		StartLevel1();
		DungeonCamera follow = Camera.main.gameObject.GetComponent<DungeonCamera>();
		Assert.Equal(Form, follow.target);
		Logger.WinGame();
		// EndLevel clears both WIN and GAME and also drops the camera's target.
		Logger.EndLevel();
		Assert.Equal(GameState.NONE, Logger.GetCurrentState());
		Assert.Null(follow.target);
		Play(110);
		Assert.Equal("level_select", Application.loadedLevelName);
	}
	
	[Fact]
	public void ExitQuits()
	{
		Application.LoadLevel("level_select");
		Click("Exit");
		Assert.True(Application.hasQuit);
	}
	
	[Fact]
	public void APanelTurnsToFaceTheMainCamera()
	{
		StartLevel1();
		Logger.WinGame();
		Play(2);
		Vector3 toCamera = Camera.main.transform.position - win.transform.position;
		AssertNear(toCamera.normalized, win.transform.forward);
	}
}
