using UnityEngine;

public class GoalPortal : MonoBehaviour
{
	public int nextLevel = 1;
	// Use this for initialization
	void Start ()
	{
		GameLogger.GetInstance();
		SceneLoader.GetInstance();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnTriggerEnter(Collider collider)
	{
		MorphyController controller = FindObjectOfType(typeof(MorphyController)) as MorphyController;
		// Only the controlled form can win; any other collider is ignored.
		if(controller && controller.controlledMorphy == collider.gameObject)
		{
			GameLogger.GetInstance().WinGame();
			
			// Sets the threshold that LoadLevel buttons compare against to unlock their level.
			GameLogger.GetInstance().level = nextLevel;
		}
	}
}
