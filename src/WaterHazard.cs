/*
 * Water trigger that tells MorphyController when its currently controlled form enters or leaves.
 * MorphyController tracks these volumes to splash and change buoyancy. Any other collider is
 * ignored.
 */
using UnityEngine;

public class WaterHazard : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnTriggerEnter(Collider collider)
	{
		MorphyController controller = FindObjectOfType(typeof(MorphyController)) as MorphyController;
		if(controller && controller.controlledMorphy == collider.gameObject)
		{
			controller.AddWater(gameObject);
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
		MorphyController controller = FindObjectOfType(typeof(MorphyController)) as MorphyController;
		if(controller && controller.controlledMorphy == collider.gameObject)
		{
			controller.RemoveWater(gameObject);
		}
	}
}
