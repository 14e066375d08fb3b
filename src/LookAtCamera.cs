using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Turns this object to face the main camera every frame.
		transform.LookAt(Camera.main.transform.position);
	}
}
