/*
 * Drives the player's shape-shifting character. It owns one spawned form instance
 * (controlledMorphy) and steers it through that instance's CharacterBody and CharacterController.
 * Each frame it pins the form to the z plane fieldAxis and aims the eyes at the mouse. In GAME
 * state it also reads move and jump input and sets mass per form. Once the cooldown has run out,
 * it sphere-casts along the gaze and swaps to the form of any TransMorpher hit. Water triggers
 * report through AddWater and RemoveWater, which change buoyancy.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MorphyController : MonoBehaviour
{
	/// <summary>
	/// TransMorphify indexes morphyForms with these values, so that array must follow this order:
	/// MORPHY at 0 through CHEESE at 6.
	/// </summary>
	public enum Morphorms 
	{
			MORPHY,
			BOWLING_BALL,
			BALLOON,
			BEACH_BALL,
			CUE_BALL,
			UMBRELLA,
			CHEESE
	};
	
	private Transform myTransform;
	public float fieldAxis = 0f;
	public float movementSpeed = 5f;
	public float jumpSpeed = 50f;
	public LookEyeAnimator morphyEyes;
	public GameObject morphCloud;
	public GameObject[] morphyForms;
	public GameObject controlledMorphy;
	public GameObject morphyFace;
	public Morphorms currentForm = Morphorms.MORPHY;
	public float morphCooldown = 0.5f;
	public float morphCountdown = 0f;
	public float gazeDistance = 1000f;
	private CharacterController controller;
	private CharacterBody body;
	public ParticleSystem splash;
	/// <summary>
	/// Water volumes the current form overlaps; FindWater keeps out duplicates.
	/// </summary>
	private ArrayList waterList = new ArrayList();
			
	// Use this for initialization
	void Start() 
	{
		myTransform = transform;
		
		// Spawns the first form and sets controlledMorphy, which Init and Update rely on.
		TransMorphify(Morphorms.MORPHY);
		
		if(!Camera.main.gameObject.GetComponent(typeof(DungeonCamera)))
			Camera.main.gameObject.AddComponent(typeof(DungeonCamera));
		
		GameLogger.GetInstance().Push(GameState.GAME);
		
		Init();
	}
	
	void Init()
	{
		controller = controlledMorphy.GetComponent(typeof(CharacterController)) as CharacterController;
		body = controlledMorphy.GetComponent(typeof(CharacterBody)) as CharacterBody;
	}

	// Update is called once per frame
	void Update() 
	{
		if(GameLogger.GetInstance().GetCurrentState() == GameState.GAME)
			UpdatePlayer();
		
		// Forces z back to fieldAxis every frame, so movement stays in one plane.
		controller.transform.position = new Vector3( controller.transform.position.x, controller.transform.position.y, fieldAxis );
		
		UpdateAngle();
		
		if(body.head)
			morphyFace.transform.position = body.head.position;
		else
			morphyFace.transform.position = myTransform.position;
	}
	
	void UpdatePlayer()
	{
		if(currentForm == Morphorms.CHEESE)
		{
			body.moving = false;
		}
		else
		{
			// Allow look around and move.
			float h = Input.GetAxis( "Horizontal" );
			
			// Turn the character to face the direction...
			if(Mathf.Abs(h) > 0.0f)
			{
				float cameraAngle = Camera.main.transform.eulerAngles.y;
				// Atan2(h, 0) is +90 for any positive h and -90 for any negative h, so the form
				// faces right or left of the camera's yaw.
				float rot = Mathf.Atan2(h, 0.0f)*Mathf.Rad2Deg;
				controller.transform.rotation = Quaternion.Euler(0, cameraAngle+rot, 0.0f);
				body.moving = true;
			}
			else if(currentForm == Morphorms.UMBRELLA)
				body.moving = true;
			else
				body.moving = false;
					
			MoveForward(controller, body, movementSpeed);
		}
		
		switch(currentForm)
		{
			case Morphorms.BALLOON:
			case Morphorms.UMBRELLA:
			case Morphorms.CHEESE:
				break;
			default:
				if(Input.GetButtonDown("Jump"))
				{
					Jump(body);
				}
				break;
		}
		
		// MORPHY, BALLOON and BEACH_BALL mass is not set here; water contact sets the last two in
		// ReactToWater.
		switch(currentForm)
		{
			case Morphorms.BOWLING_BALL:
			case Morphorms.CUE_BALL:
				body.mass = 10f;
				break;
			case Morphorms.UMBRELLA:
				body.mass = 0.02f;
				break;
			case Morphorms.CHEESE:
				body.mass = 1f;
				break;
		}
		
		// TransMorphify resets the countdown to morphCooldown. It only runs down in GAME state, so
		// the gaze is checked again 0.5 s of play after a morph.
		morphCountdown -= Time.deltaTime;
		if(morphCountdown <= 0f)
			UpdateTransMorphify();
	}
	
	void MoveForward(CharacterController cController, CharacterBody cBody, float moveSpeed)
	{
		Vector3 direction = Vector3.zero;
				
		// Determine which direction to go towards
		if(cBody.moving)
			direction = cController.transform.forward;
		else
			direction = Vector3.zero;
			
		// Normalize and apply speed to the direction
		direction = direction.normalized;
		direction *= moveSpeed;
		// Keeps the body's vertical velocity so steering does not cancel gravity or a jump.
		direction.y = cBody.moveDirection.y;
		
		cBody.moveDirection = direction;
	}
	
	void Jump(CharacterBody cBody)
	{
		// Jump
		if(cBody.isGrounded())
		{
			cBody.moveDirection.y = jumpSpeed;
			cBody.jumping = true;
		}
	}
	
	void UpdateAngle()
	{
		Vector3 playerScreenPoint = Camera.main.WorldToScreenPoint(morphyEyes.transform.position);
		Vector3 mouseScreenPoint = Input.mousePosition;
		float dY = mouseScreenPoint.y - playerScreenPoint.y;
		float dX = mouseScreenPoint.x - playerScreenPoint.x;
		// Screen-space angle from the eyes to the cursor: 0 is right, 90 up, negatives allowed.
		// LookEyeAnimator wraps these.
		morphyEyes.angle = Mathf.Atan2(dY, dX)*Mathf.Rad2Deg;
	}
	
	Ray GetLineOfSight()
	{
		Vector3 morphyFacePos = morphyFace.transform.position;
		if(body && body.head)
			morphyFacePos = body.head.transform.position;
		
		Vector3 facePoint = Camera.main.WorldToScreenPoint(morphyFace.transform.position);
		Vector3 mousePos = Input.mousePosition;
		float dY = mousePos.y - facePoint.y;
		float dX = mousePos.x - facePoint.x;
		// Screen deltas are used as world x/y with z 0, so the ray stays in the play plane.
		Ray r = new Ray(new Vector3(morphyFacePos.x, morphyFacePos.y, fieldAxis), new Vector3(dX, dY, 0f));
			
		return r;
	}
	
	void UpdateTransMorphify()
	{
		RaycastHit hit = new RaycastHit();
		int mask = Camera.main.cullingMask;
		int polyLayer = 1<<8;
		int waterLayer = 1<<9;
		// Excludes layers 8 and 9 from the cast.
		mask = ~(polyLayer|waterLayer);
		if(Physics.SphereCast(GetLineOfSight(), 1.1f, out hit, gazeDistance, mask))
		{
			print("HIT: "+hit.transform.name);
			
			TransMorpher tMorpher = hit.transform.GetComponent(typeof(TransMorpher)) as TransMorpher;
			// Hitting a marker of the current form does nothing, so the cooldown is not reset.
			if(tMorpher && tMorpher.form != currentForm)
			{
				TransMorphify(tMorpher.form);
			}
		}
	}
	
	public void AddWater(GameObject water)
	{
		// Splash only when newly entering; ReactToWater runs on every call.
		if(!FindWater(water))
		{
			waterList.Add (water);
			SplashWater();
		}
		ReactToWater();
		print("WaterList: "+waterList.Count);
	}
	
	public void RemoveWater(GameObject water)
	{
		if(FindWater(water))
		{
			waterList.Remove(water);
			SplashWater();
		}
		ReactToWater();
		print("WaterList: "+waterList.Count);
	}
	
	public void SplashWater()
	{
		// Entering a second overlapping volume (count 2) gives no splash; the first entry and the
		// exit to one or zero volumes do.
		if(splash && waterList.Count < 2)
		{
			// Spawns at the controller's bottom: position minus half its height times scale.
			Instantiate(splash.gameObject, controller.transform.position-new Vector3(0,controller.height*controller.transform.localScale.y/2,0), splash.transform.rotation);
		}
	}
	
	/// <summary>
	/// A negative mass turns the gravity term in CharacterBody upward, so a balloon at -0.5 rises
	/// in water, and a beach ball rises in water and falls at 1 outside. Vertical speed is cut to a
	/// quarter to soften the change.
	/// </summary>
	public void ReactToWater()
	{
		if(waterList.Count > 0)
		{
			switch(currentForm)
			{
				case Morphorms.BALLOON:
					body.mass = -0.5f;
					break;
				case Morphorms.BEACH_BALL:
					body.mass = -1f;
					break;
			}
		}
		else
		{
			switch(currentForm)
			{
				case Morphorms.BALLOON:
					body.mass = -0.05f;
					break;
				case Morphorms.BEACH_BALL:
					body.mass = 1f;
					break;
			}
		}
		
		body.moveDirection = new Vector3(body.moveDirection.x, body.moveDirection.y*0.25f, body.moveDirection.z);
	}
	
	GameObject FindWater(GameObject water)
	{
		foreach(GameObject item in waterList)
		{
			if(item == water)
			return item;
		}
		return null;
	}
	
	void AdjustToNearestGround(CharacterController controller)
	{
		RaycastHit hit = new RaycastHit();
		int mask = Camera.main.cullingMask;
		int polyLayer = 1<<8;
		mask = ~polyLayer;
		// Half the scaled height plus 5%. For height 2 at scale 1, that is 1.1: ground within 1.1
		// below the face puts the centre 1.1 above the hit point.
		float maxDistance = controller.height*(controller.transform.lossyScale.y)*0.55f;
		if(Physics.Raycast(new Ray(morphyFace.transform.position, -Vector3.up), out hit, maxDistance, mask))
		{
			Vector3 newPos = hit.point;
			controller.transform.position = newPos+new Vector3(0,maxDistance,0);
		}
	}
	
	/// <summary>
	/// Plays the morph cloud and spawns the new form at the old pose. It snaps the new form to the
	/// ground using the old face position, then destroys the old form and rebinds Init to the new
	/// one, so Update no longer drives the old one.
	/// </summary>
	public void TransMorphify(Morphorms form)
	{
		Instantiate(morphCloud, myTransform.position, myTransform.rotation);
		GameObject morphForm = Instantiate(morphyForms[(int)form], myTransform.position, myTransform.rotation) as GameObject;
		CharacterController morphController = morphForm.GetComponent(typeof(CharacterController)) as CharacterController;
		AdjustToNearestGround(morphController);
		
		Destroy(controlledMorphy);
		controlledMorphy = morphForm;
		morphyFace.transform.localScale = controlledMorphy.transform.localScale;
		myTransform = controlledMorphy.transform;
		currentForm = form;
		morphCountdown = morphCooldown;
		Init();
	}
}
