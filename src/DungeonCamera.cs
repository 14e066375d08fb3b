/*
 * Camera follower that tracks whichever form MorphyController currently controls, but only in GAME
 * state. It eases toward a fixed offset from that form and looks at it; in any other state it
 * drops the target and stays where it is.
 */
using UnityEngine;

public class DungeonCamera : MonoBehaviour 
{
	public GameObject target;
	private MorphyController controller;
	public float damping = 100;
	public Vector3 offset = new Vector3(0,5,-15);
	
	void Start()
	{
		GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
		controller = gameController.GetComponent(typeof(MorphyController)) as MorphyController;
	}
	
	void LateUpdate()
	{
		if(GameLogger.GetInstance().GetCurrentState() == GameState.GAME)
			target = controller.controlledMorphy;
		else
			target = null;
		
		if(target)
		{
			Vector3 targetPos = target.transform.position+offset;
			// Lerp clamps its factor to 1. With damping 100, any frame longer than 0.01 s snaps
			// straight to the target (at 60 fps the factor is 1.67).
			Vector3 nextPos = Vector3.Lerp(transform.position, targetPos, Time.deltaTime*damping);
			transform.position = nextPos;
			transform.LookAt(target.transform.position);
		}
	}
}
