/*
 * Poses this transform from an angle in degrees by treating Keyframes as a ring spread evenly over
 * 360°. It interpolates local position, rotation and scale between the two neighbouring keys. With
 * 4 keys and angle 100: frame 1.11, keys 1 and 2, blend 0.11.
 */
using UnityEngine;

public class LookEyeAnimator : MonoBehaviour 
{
	public float angle;
	public Transform[] Keyframes;
	private float percent;
	private float frame;
	private int prevFrame;
	private int nextFrame;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update() 
	{
		// Wrap into [0,360): -90 becomes 270.
		while(angle < 0f)
			angle += 360f;
		angle = angle%360f;
		
		if(Keyframes.Length > 0)
		{
			percent = angle/360f;
			frame = Keyframes.Length*percent;
			
			prevFrame = Mathf.FloorToInt(frame);
			// The modulo wraps past the last key. With 4 keys at 315°, frame 3.5 blends key 3 with
			// key 0.
			nextFrame = Mathf.CeilToInt(frame)%Keyframes.Length;
			
			// Equal on exact key angles, such as 90° with 4 keys; the pose is copied rather than
			// blended.
			if(prevFrame == nextFrame)
			{
				transform.localPosition = Keyframes[prevFrame].localPosition;
				transform.localRotation = Keyframes[prevFrame].localRotation;
				transform.localScale = Keyframes[prevFrame].localScale;
			}
			else
			{
				float lerpPercent = frame-prevFrame;
				
				transform.localPosition = Vector3.Lerp(Keyframes[prevFrame].localPosition, Keyframes[nextFrame].localPosition, lerpPercent);
				transform.localRotation = Quaternion.Lerp(Keyframes[prevFrame].localRotation, Keyframes[nextFrame].localRotation, lerpPercent);
				transform.localScale = Vector3.Lerp(Keyframes[prevFrame].localScale, Keyframes[nextFrame].localScale, lerpPercent);
			}
		}
	}
}
