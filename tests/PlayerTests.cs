/*
 * Each test loads level1 through StartLevel1 and sets input or places the form by hand. It then
 * plays a counted number of 0.02 s frames and checks the form, its CharacterBody, the controller
 * or the camera.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The player's forms: moving, jumping, gaze, water, the following camera and the eyes.
/// </summary>
public class PlayerTests : GameTest
{
	[Fact]
	public void HorizontalTurnsAndMovesTheFormOnThePlaneAndJumpNeedsTheGround()
	{
		StartLevel1();
		// The form starts at z = 3 and is expected at z = 0. Moving 1 unit in 10 frames means 5
		// units a second.
		Form.transform.position = new Vector3(0, 1, 3);
		Input.SetAxis("Horizontal", 1);
		Play(10);
		AssertNear(new Vector3(1, 0, 0), Form.transform.forward);
		AssertNear(new Vector3(1, 1, 0), Form.transform.position);
		Input.SetAxis("Horizontal", -1);
		Play(1);
		AssertNear(new Vector3(-1, 0, 0), Form.transform.forward);
		Input.SetAxis("Horizontal", 0);
		
		Input.PressButton("Jump");
		Play(5);
		Assert.True(Body.isJumping());
		Assert.True(Form.transform.position.y > 4);
		// A second press in the air must cut the upward speed rather than jump again.
		float rising = Body.moveDirection.y;
		Input.PressButton("Jump");
		Play(1);
		Assert.True(Body.moveDirection.y < rising);
	}
	
	[Fact]
	public void BalloonCannotJumpAndCheeseNeverMoves()
	{
		StartLevel1();
		controller.TransMorphify(MorphyController.Morphorms.BALLOON);
		// Mass 1 keeps the balloon on the ground, so the Jump press is tried while grounded.
		Body.mass = 1;
		Play(10);
		Input.PressButton("Jump");
		Play(1);
		Assert.True(Body.isGrounded());
		
		controller.TransMorphify(MorphyController.Morphorms.CHEESE);
		Vector3 start = Form.transform.position;
		Input.SetAxis("Horizontal", 1);
		Play(10);
		Assert.Equal(start.x, Form.transform.position.x);
	}
	
	[Fact]
	public void GazeAtAMarkerMorphsAfterTheCooldownAndTheFormSetsItsMass()
	{
		StartLevel1();
		Play(30);
		GazeAt("BeachBallMarker");
		Assert.Equal(MorphyController.Morphorms.BEACH_BALL, controller.currentForm);
		GameObject beachBall = Form;
		// Right after a morph, the cooldown refuses the balloon.
		GazeAt("BalloonMarker");
		Assert.Equal(beachBall, Form);
		GazeAt("BeachBallMarker");
		// After the cooldown, gazing at the current form's marker does not replace the form
		// object.
		Play(30);
		Assert.Equal(beachBall, Form);
		GazeAt("BalloonMarker");
		Assert.Equal(MorphyController.Morphorms.BALLOON, controller.currentForm);
		
		controller.TransMorphify(MorphyController.Morphorms.BOWLING_BALL);
		Play(1);
		Assert.Equal(10f, Body.mass);
	}
	
	void GazeAt(string marker)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(GameObject.Find(marker).transform.position);
		Play(1);
	}
	
	[Fact]
	public void WaterSplashesAndFloatsTheBeachBallOnTheWayInAndOut()
	{
		StartLevel1();
		controller.TransMorphify(MorphyController.Morphorms.BEACH_BALL);
		Play(1);
		Body.moveDirection = new Vector3(0, 4, 0);
		// The water centre (12, 0, 0) plus 1.5 puts the body's box at y 0.5 to 2.5, overlapping
		// the water's top at y 1.
		Form.transform.position = GameObject.Find("Water").transform.position + new Vector3(0, 1.5f, 0);
		Play(1);
		Assert.Equal(-1f, Body.mass);
		Assert.True(Body.moveDirection.y < 1);
		Assert.NotNull(GameObject.Find("Splash(Clone)"));
		Object.Destroy(GameObject.Find("Splash(Clone)"));
		
		// x = -5 lies outside the water's x 9 to 15.
		Form.transform.position = new Vector3(-5, 1, 0);
		Play(1);
		Assert.Equal(1f, Body.mass);
		Assert.NotNull(GameObject.Find("Splash(Clone)"));
	}
	
	[Fact]
	public void TheCameraFollowsTheFormOnlyInGame()
	{
		StartLevel1();
		Transform camera = Camera.main.transform;
		Form.transform.position = new Vector3(6, 1, 0);
		Play(2);
		AssertNear(Form.transform.position + new Vector3(0, 5, -15), camera.position);
		
		Logger.PauseGame();
		Form.transform.position = new Vector3(-6, 1, 0);
		Play(2);
		AssertNear(new Vector3(6, 6, -15), camera.position);
	}
	
	/// <summary>
	/// The mouse offset sets the gaze angle. (0, 1000) gives 90, which is keyframe 1 at (0, 0.3).
	/// (1000, -1000) gives -45, read as 315, halfway between keyframe 3 at (0, -0.3) and keyframe 0
	/// at (0.3, 0), so (0.15, -0.15).
	/// </summary>
	[Theory]
	[InlineData(0, 1000, 90, 0, 0.3f)]
	[InlineData(1000, -1000, 315, 0.15f, -0.15f)]
	public void TheEyesFollowTheMouseBlendingTheKeyframes(float dX, float dY, float angle, float x, float y)
	{
		StartLevel1();
		Vector3 eyes = Camera.main.WorldToScreenPoint(controller.morphyEyes.transform.position);
		Input.mousePosition = eyes + new Vector3(dX, dY, 0);
		Play(2);
		Assert.InRange(controller.morphyEyes.angle, angle-1, angle+1);
		AssertNear(new Vector3(x, y, -0.5f), controller.morphyEyes.transform.localPosition, 0.02f);
	}
}
