/*
 * Moves a CharacterController with simple hand-rolled physics. Each late frame, unless the game is
 * in MENU or LOSE, gravity scaled by mass feeds a decaying force, the force feeds the velocity in
 * moveDirection, and that velocity moves the controller. Other scripts write moveDirection,
 * moving, jumping and mass, and read the state queries.
 */
using UnityEngine;

public class CharacterBody : MonoBehaviour 
{
	public Vector3 moveDirection;
	private CharacterController controller;
	public Vector3 force;
	public float mass = 1.0f;
	public float damping = 0.7f;
	public bool jumping;
	public bool enableMove = true;
	public bool moving;
	public bool usesGravity = true;
	public Transform head;
	
	void Awake()
	{
		moveDirection = Vector3.zero;
		force = Vector3.zero;
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
	}
	
	void LateUpdate()
	{
		switch(GameLogger.GetInstance().GetCurrentState())
		{
			case GameState.MENU:
			case GameState.LOSE:
				break;
			default:
				if(usesGravity)
					force += mass*Physics.gravity;
				
				moveDirection += force*Time.deltaTime;
				// Force is damped but refilled every frame. With damping 0.7 it settles where f =
				// 0.7(f + mass*gravity), so f ≈ 2.33 times mass*gravity, and about 3.33 times that
				// acts each frame.
				force *= damping;
				
				if(enableMove)
					controller.Move(moveDirection*Time.deltaTime);
				
				if(controller.isGrounded)
				{
					jumping = false;
					// Drop downward velocity on the ground so gravity does not build up while
					// standing; upward jump velocity is kept.
					moveDirection.y = Mathf.Max(0,moveDirection.y);
				}
				break;
		}
	}
	
	public bool isJumping()
	{
		return jumping;
	}
	
	public bool isMoving()
	{
		return moving;
	}
	
	public bool hasReachedApex()
	{
		return controller.velocity.y <= 0f;
	}
	
	public bool isGrounded()
	{
		// The null check covers calls made before Awake has fetched the controller.
		return controller && controller.isGrounded;
	}
}
