/*
 * Tags an object with the form MorphyController switches to when gazing at it.
 */
using UnityEngine;

public class TransMorpher : MonoBehaviour 
{
	public MorphyController.Morphorms form;
}
