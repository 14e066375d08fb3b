/*
 * Builds every scene in code and registers each builder under a name, so LoadLevel can call it.
 * Each numbered level builds the same course plus a GameController whose MorphyController gets
 * seven inactive form prefabs, particle prefabs, and a face with eyes and four gaze keyframes; the
 * goal receives the level's number. The helpers below make cameras, tagged objects, box colliders,
 * inactive prefabs and parented children.
 */
using System;
using UnityEngine;

/// <summary>
/// The host's scenes, built in code since no scenes are here: level select and three levels.
/// </summary>
public static class Levels
{
	public static void Register()
	{
		Application.RegisterLevel("level_select", LevelSelect);
		for(int n = 1; n <= 3; n++)
		{
			// A copy per iteration: the lambda would otherwise capture the shared loop variable,
			// and every level would be built with its final value, 4.
			int number = n;
			Application.RegisterLevel("level" + n, () => Level(number));
		}
	}
	
	static void LevelSelect()
	{
		MainCamera();
		new GameObject("Level1").AddComponent<LoadLevel1>();
		new GameObject("Level2").AddComponent<LoadLevel2>().lockImage = new GameObject("Lock2");
		new GameObject("Level3").AddComponent<LoadLevel3>();
		new GameObject("Exit").AddComponent<ExitGame>();
	}
	
	/// <summary>
	/// Ground with its top at y = 0, water at x 9 to 15, marker boxes above x = 4 (beach ball) and
	/// x = -4 (balloon), and the goal at x = 20; the player starts at x = 0.
	/// </summary>
	static void Level(int number)
	{
		MainCamera();
		// Width 60 centred at x = 20 spans x -10 to 50, covering the start, the water and the
		// goal.
		Box("Ground", new Vector3(20, -0.5f, 0), new Vector3(60, 1, 10), false);
		// The water spans y -1 to 1 and is a trigger, so Move never holds a body up on it. The
		// ground below does, which leaves the body's lower part inside the water box.
		GameObject water = Box("Water", new Vector3(12, 0, 0), new Vector3(6, 2, 4), true);
		water.layer = 9;
		water.AddComponent<WaterHazard>();
		Box("BeachBallMarker", new Vector3(4, 5, 0), Vector3.one, false).AddComponent<TransMorpher>().form = MorphyController.Morphorms.BEACH_BALL;
		Box("BalloonMarker", new Vector3(-4, 5, 0), Vector3.one, false).AddComponent<TransMorpher>().form = MorphyController.Morphorms.BALLOON;
		Box("Goal", new Vector3(20, 1, 0), new Vector3(2, 4, 4), true).AddComponent<GoalPortal>().nextLevel = number;
		
		GameObject game = new GameObject("GameController") { tag = "GameController" };
		game.transform.position = new Vector3(0, 1, 0);
		MorphyController controller = game.AddComponent<MorphyController>();
		controller.morphyForms = new GameObject[7];
		for(int i = 0; i < 7; i++)
		{
			// Slot i gets a prefab named after Morphorms value i, such as BALLOON.
			GameObject form = Prefab(((MorphyController.Morphorms)i).ToString());
			form.layer = 8;
			form.AddComponent<CharacterController>();
			// The balloon floats out of water as well: its mass matches ReactToWater's dry value.
			form.AddComponent<CharacterBody>().mass = i == (int)MorphyController.Morphorms.BALLOON ? -0.05f : 1f;
			controller.morphyForms[i] = form;
		}
		controller.morphCloud = Prefab("MorphCloud");
		controller.morphCloud.AddComponent<ParticleSystem>();
		controller.splash = Prefab("Splash").AddComponent<ParticleSystem>();
		
		controller.morphyFace = new GameObject("MorphyFace");
		controller.morphyFace.transform.position = game.transform.position;
		controller.morphyEyes = Hang("MorphyEyes", controller.morphyFace, Vector3.zero).AddComponent<LookEyeAnimator>();
		controller.morphyEyes.Keyframes = new Transform[4];
		for(int i = 0; i < 4; i++)
		{
			// Keyframe i looks toward i*90 degrees, counter-clockwise from the right.
			Vector3 look = new Vector3(MathF.Cos(i * MathF.PI / 2), MathF.Sin(i * MathF.PI / 2), 0) * 0.3f;
			// Key 0 sits at local (0.3, 0, -0.5) and key 1 at about (0, 0.3, -0.5).
			controller.morphyEyes.Keyframes[i] = Hang("EyeKey" + i, controller.morphyFace, look + new Vector3(0, 0, -0.5f)).transform;
		}
		
		Tagged("Menu", Vector3.zero).AddComponent<Continue>();
		Tagged("Win", new Vector3(20, 4, 0)).AddComponent<LookAtCamera>();
		Tagged("Lose", new Vector3(0, 4, 0)).AddComponent<LookAtCamera>();
	}
	
	static void MainCamera()
	{
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 5, -15);
		camera.AddComponent<Camera>();
	}
	
	static GameObject Tagged(string name, Vector3 position)
	{
		GameObject tagged = new GameObject(name) { tag = name };
		tagged.transform.position = position;
		return tagged;
	}
	
	static GameObject Box(string name, Vector3 position, Vector3 scale, bool trigger)
	{
		GameObject box = new GameObject(name);
		box.transform.position = position;
		box.transform.localScale = scale;
		// The collider's box is the object's scale about its position, so the scale sets the solid
		// size.
		box.AddComponent<Collider>().isTrigger = trigger;
		return box;
	}
	
	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		// Inactive, so the player loop, Find and collider queries skip it, while Instantiate still
		// makes active copies.
		prefab.SetActive(false);
		return prefab;
	}
	
	static GameObject Hang(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		// The parent is set first, so the local position is an offset from the parent.
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}
}
