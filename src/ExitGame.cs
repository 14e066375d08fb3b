using UnityEngine;

public class ExitGame : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Clicking quits the application; the editor ignores Application.Quit.
	/// </summary>
	void OnMouseUpAsButton()
	{
		Application.Quit();
	}
}
