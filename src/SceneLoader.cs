/*
 * Persistent singleton that changes scenes behind a GUI transition. Either the screen is masked
 * outside a shrinking or growing rect, or a full-screen texture fades in and out. LoadLevel
 * variants start a focus (closing) transition. Update loads the scene once it ends, and
 * OnLevelWasLoaded starts an unfocus (opening) transition. FocusUpdate moves a small state
 * machine: PRE states advance to FOCUS or UNFOCUS on the next frame, and after duration seconds
 * the state becomes NONE and the rect snaps to its target.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour 
{
	public bool loading;
	private string levelToLoad;
	private static SceneLoader instance;
	private static GameObject container;
	public Rect rectSpot;
	public Rect focusRectSpot;
	public Rect unfocusRectSpot;
	public Rect targetRectSpot;
	public float timeSpent = 0;
	public float duration = 2;
	public string lastLevelLoaded = string.Empty;
	private Texture blackout;
	private Texture hole;
	private Texture holeTemplate;
	private FocusSpotState state = FocusSpotState.PREUNFOCUS;
	private FocusSpotState targetState = FocusSpotState.NONE;
	public bool blackoutFade = true;
	public int layer = -100;
	
	public static SceneLoader GetInstance()
	{
		// Never searches the scene; the first call creates the loader, and it survives scene
		// loads.
		if(!instance)
		{
			container = new GameObject();
			container.name = "SceneLoader";
			instance = container.AddComponent(typeof(SceneLoader)) as SceneLoader;
			DontDestroyOnLoad(container);
		}
		
		return instance;
	}
	
	void Awake()
	{
		// Gives the audio property a source for the PlayOneShot overloads.
		gameObject.AddComponent(typeof(AudioSource));
		loading = true;
		FocusStart();
		// Starts as a zero-size rect at the screen centre, so UnFocus opens outward.
		rectSpot = new Rect(Screen.width/2, Screen.height/2, 0, 0);
		UnFocus();
		Time.timeScale = 1;
	}
	
	void OnLevelWasLoaded()
	{
		rectSpot = new Rect(Screen.width/2, Screen.height/2, 0, 0);
		UnFocus();
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update() 
	{
		FocusUpdate();
		
		if(loading && targetState == FocusSpotState.FOCUS)
		{
			Time.timeScale = 0.2f;
			// The state reaches NONE only after the transition time has run out, so the new scene
			// loads behind a finished close.
			if(State() == FocusSpotState.NONE)
				Application.LoadLevel(levelToLoad);
		}
	}
	
	
	
	public void LoadLevel(string name)
	{
		loading = true;
		blackoutFade = false;
		Focus(new Rect(0,0, 0,0) );
		hole = holeTemplate;
		// Records the scene being left.
		lastLevelLoaded = Application.loadedLevelName;
		levelToLoad = name;
		print("LoadLevel("+name+")");
	}
	
	public void LoadLevel(string name, AudioClip clip)
	{
		loading = true;
		blackoutFade = false;
		Focus(new Rect(0,0, 0,0) );
		audio.PlayOneShot(clip);
		lastLevelLoaded = Application.loadedLevelName;
		levelToLoad = name;
	}
	
	public void LoadLevel(string name, Texture holeGraphic, AudioClip clip)
	{
		loading = true;
		blackoutFade = false;
		Focus(new Rect(0,0, 0,0) );
		hole = holeGraphic;
		audio.PlayOneShot(clip);
		lastLevelLoaded = Application.loadedLevelName;
		levelToLoad = name;
	}
	
	public void LoadLevelBlackout(string name)
	{
		loading = true;
		blackoutFade = true;
		Focus(new Rect(0,0, 0,0) );
		lastLevelLoaded = Application.loadedLevelName;
		levelToLoad = name;
	}
	
	public void LoadLevelBlackout(string name, AudioClip clip)
	{
		loading = true;
		blackoutFade = true;
		Focus(new Rect(0,0, 0,0) );
		audio.PlayOneShot(clip);
		lastLevelLoaded = Application.loadedLevelName;
		levelToLoad = name;
	}
	
	private void FocusStart()
	{
		FocusReset();
	}
	
	public void FocusReset()
	{
		blackout = Resources.Load("Graphics/Texture/Focus/Opaque") as Texture;
		holeTemplate = Resources.Load("Graphics/Texture/Focus/Hole") as Texture;
		hole = holeTemplate;
	}
	
	private void FocusUpdate()
	{
		// Forty times the larger screen side: at 1920×1080 the open rect spans ±76800 around the
		// centre, so the hole covers everything. The closed rect has zero size at the centre.
		float sampleSize = Mathf.Max(Screen.width,Screen.height)*40;
		unfocusRectSpot = new Rect(Screen.width/2-sampleSize, Screen.height/2-sampleSize, sampleSize*2, sampleSize*2);
		focusRectSpot = new Rect(unfocusRectSpot.center.x, unfocusRectSpot.center.y, 0,0);
		targetRectSpot = unfocusRectSpot;
		
		switch(state)
		{
			case FocusSpotState.PREFOCUS:
				state = FocusSpotState.FOCUS;
				break;
			case FocusSpotState.PREUNFOCUS:
				state = FocusSpotState.UNFOCUS;
				break;
			case FocusSpotState.FOCUS:
				targetRectSpot = focusRectSpot;
				break;
			case FocusSpotState.UNFOCUS:
				targetRectSpot = unfocusRectSpot;
				break;
		}
		
		// Percent is taken before time advances, then cubed. With duration 2 and 1 s spent, the
		// factor is 0.125. Each frame lerps from the current rect, so movement compounds and
		// accelerates.
		float percent = timeSpent/duration;
		// Advances by a fixed step per call rather than by the frame's elapsed time.
		timeSpent += Time.fixedDeltaTime;
		percent = Mathf.Pow(percent, 3);
		
		if(timeSpent > duration)
		{
			state = FocusSpotState.NONE;
			rectSpot = new Rect(targetRectSpot);
		}
		
		// Loading clears only once an opening transition has fully run.
		if(targetState == FocusSpotState.UNFOCUS && percent >= 1)
			loading = false;
		
		rectSpot.x 		= Mathf.Lerp(rectSpot.x, 		targetRectSpot.x, 		percent );
		rectSpot.y 		= Mathf.Lerp(rectSpot.y, 		targetRectSpot.y, 		percent );
		rectSpot.width 	= Mathf.Lerp(rectSpot.width, 	targetRectSpot.width, 	percent );
		rectSpot.height = Mathf.Lerp(rectSpot.height, 	targetRectSpot.height, 	percent );
	}
	
	public void Focus(Rect rect)
	{
		timeSpent = 0;
		// An ongoing FOCUS keeps its state; otherwise the PRE step runs first.
		if(state != FocusSpotState.FOCUS)
			state = FocusSpotState.PREFOCUS;
		targetState = FocusSpotState.FOCUS ;
		focusRectSpot = rect;
	}
	
	public void UnFocus()
	{
		timeSpent = 0;
		if(state != FocusSpotState.UNFOCUS)
			state = FocusSpotState.PREUNFOCUS;
		targetState = FocusSpotState.UNFOCUS ;
	}
	
	public FocusSpotState State()
	{
		return state;
	}
	
	void OnGUI()
	{
		GUI.depth = layer;
		
		// Hole mode: eight blackout tiles surround the rect, and the hole texture fills the rect
		// itself.
		if(!blackoutFade)
		{
			// North
			GUI.DrawTexture(new Rect(0,0, rectSpot.x,rectSpot.y), blackout);
			GUI.DrawTexture(new Rect(rectSpot.x,0, rectSpot.width,rectSpot.y), blackout);
			GUI.DrawTexture(new Rect(rectSpot.x+rectSpot.width,0, Screen.width-(rectSpot.x+rectSpot.width),rectSpot.y), blackout);
			
			// Center
			GUI.DrawTexture(new Rect(0,rectSpot.y, rectSpot.x,rectSpot.height), blackout);
			GUI.DrawTexture(new Rect(rectSpot.x,rectSpot.y, rectSpot.width,rectSpot.height), hole);
			GUI.DrawTexture(new Rect(rectSpot.x+rectSpot.width,rectSpot.y, Screen.width-(rectSpot.x+rectSpot.width),rectSpot.height), blackout);
			
			// South
			GUI.DrawTexture(new Rect(0,rectSpot.y+rectSpot.height, rectSpot.x,Screen.height-(rectSpot.y+rectSpot.height)), blackout);
			GUI.DrawTexture(new Rect(rectSpot.x,rectSpot.y+rectSpot.height, rectSpot.width,Screen.height-(rectSpot.y+rectSpot.height)), blackout);
			GUI.DrawTexture(new Rect(rectSpot.x+rectSpot.width,rectSpot.y+rectSpot.height, Screen.width-(rectSpot.x+rectSpot.width),Screen.height-(rectSpot.y+rectSpot.height)), blackout);
		}
		else
		{
			float percent = (timeSpent/duration);
			percent = Mathf.Min(1, percent);
			percent = Mathf.Pow(percent, 3);
			
			// Alpha rises cubically while closing and is inverted while opening. At the halfway
			// point, alpha is 0.125 when closing and 0.875 when opening.
			if(targetState == FocusSpotState.UNFOCUS)
				percent = 1-percent;
			
			GUI.color = new Color(1,1,1,percent);
			// Twice the screen size and offset by half, so it covers every edge.
			GUI.DrawTexture(new Rect(-Screen.width/2,-Screen.height/2, Screen.width*2,Screen.height*2), blackout);
			GUI.color = Color.white;
		}
	}
}
