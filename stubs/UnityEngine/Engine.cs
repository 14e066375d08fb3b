// Stand-in for the Unity engine: input, time, screen, GUI, resources, levels and the player loop that
// the host drives. There is no renderer and no sound device: drawing and sound do nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// The host holds axes, presses or releases a button for the next frame, and moves the mouse.
	/// </summary>
	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> pressed = new HashSet<string>();
		static HashSet<string> released = new HashSet<string>();
		public static Vector3 mousePosition;

		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0f;
		public static bool GetButtonDown(string name) => pressed.Contains(name);
		public static bool GetButtonUp(string name) => released.Contains(name);
		public static void SetAxis(string name, float value) => axes[name] = value;
		public static void PressButton(string name) => pressed.Add(name);
		public static void ReleaseButton(string name) => released.Add(name);

		internal static void EndFrame()
		{
			pressed.Clear();
			released.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			axes.Clear();
			mousePosition = Vector3.zero;
		}
	}

	/// <summary>
	/// A fixed frame step of fixedDeltaTime, scaled by timeScale.
	/// </summary>
	public static class Time
	{
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime => fixedDeltaTime * timeScale;
	}

	public static class Screen
	{
		public static int width => 1024;
		public static int height => 768;
	}

	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	public static class Resources
	{
		/// <summary>
		/// A texture named by the path when Resources/path.png ships beside the program, else null.
		/// </summary>
		public static Object Load(string path)
		{
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture { name = path } : null;
		}
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class ParticleSystem : Component
	{
	}

	/// <summary>
	/// Levels are built by the builders that the host registers, since no scenes are here.
	/// </summary>
	public static class Application
	{
		static List<string> names = new List<string>();
		static List<Action> builders = new List<Action>();

		public static string loadedLevelName { get; private set; }
		public static bool hasQuit { get; private set; }

		public static void RegisterLevel(string name, Action build)
		{
			names.Add(name);
			builders.Add(build);
		}

		public static void LoadLevel(string name)
		{
			foreach(GameObject g in GameObject.all.ToArray())
				if(!g.kept)
					Object.Destroy(g);
			int index = names.IndexOf(name);
			loadedLevelName = name;
			builders[index]();
			foreach(GameObject g in GameObject.all.ToArray())
				g.SendMessage("OnLevelWasLoaded", index);
		}

		public static void Quit()
		{
			hasQuit = true;
		}

		internal static void Reset()
		{
			names.Clear();
			builders.Clear();
			loadedLevelName = null;
			hasQuit = false;
		}
	}

	/// <summary>
	/// The player loop: Frame plays one frame; Reset clears everything for a test.
	/// </summary>
	public static class PlayerLoop
	{
		public static void Frame()
		{
			Each(false, b =>
			{
				if(!b.started)
				{
					b.started = true;
					GameObject.Call(b, "Start", null);
				}
				GameObject.Call(b, "Update", null);
			});
			Each(true, b => GameObject.Call(b, "LateUpdate", null));
			Each(true, b => GameObject.Call(b, "OnGUI", null));
			Input.EndFrame();
		}

		static void Each(bool startedOnly, Action<Behaviour> call)
		{
			foreach(GameObject g in GameObject.all.ToArray())
				foreach(Component c in g.components.ToArray())
					if(c is Behaviour b && b && b.enabled && g.activeSelf && (b.started || !startedOnly))
						call(b);
		}

		public static void Reset()
		{
			foreach(GameObject g in GameObject.all.ToArray())
				Object.Destroy(g);
			Input.Reset();
			Application.Reset();
			Time.timeScale = 1f;
		}
	}
}
