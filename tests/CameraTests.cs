/*
 * Uses the inherited Run, Tap and Part helpers to drive drags, pinches, scrolls and taps, and
 * checks how the exterior and interior camera holders turn, tilt and zoom and where they stop.
 * Three small scripts (self rotation, event listening, car rotation) are also checked for acting
 * on their objects. Angles are read back from eulerAngles, so the helpers below turn them into
 * values that can be compared across 0.
 */
using UnityEngine;
using utils.CarCamera;
using utils.events;
using utils.OpenClose;
using utils.Rotation;
using Xunit;

public class CameraTests : SceneTest
{
	/// <summary>
	/// eulerAngles.x lies in [0, 360), so DeltaAngle from 0 folds it to (-180, 180]: 345 becomes
	/// -15, which the lower bound checks need.
	/// </summary>
	static float Pitch(string name)
	{
		return Mathf.DeltaAngle(0, Part(name).transform.rotation.eulerAngles.x);
	}

	/// <summary>
	/// Raw yaw in [0, 360); changes are compared through DeltaAngle so a turn across 0 still
	/// counts, e.g. 10 to 330 is -40.
	/// </summary>
	static float Yaw(string name)
	{
		return Part(name).transform.rotation.eulerAngles.y;
	}

	[Fact]
	public void ExteriorDragTurnsTheCarAndTiltsAndPinchZoomsWithinBounds()
	{
		float fYaw = Yaw("TargetObject");
		Run("drag 400 300 500 300 10");
		Assert.True(Mathf.DeltaAngle(fYaw, Yaw("TargetObject")) < -35);

		Run("drag 400 150 400 550 20");
		// With a precision, Assert.Equal rounds both values to one decimal; the drags overshoot,
		// so 75 and -15 are expected as the pitch limits.
		Assert.Equal(75, Pitch("ExteriorCameraHolder"), 1);
		Run("drag 400 550 400 50 40");
		Assert.Equal(-15, Pitch("ExteriorCameraHolder"), 1);

		Camera pCamera = Part("ExteriorCamera").camera;
		Run("pinch 500 300 300 100 10");
		// Field of view is compared exactly, so the zoom must stop on 40 and 15 themselves.
		Assert.Equal(40, pCamera.fieldOfView);
		Run("pinch 500 300 100 400 10");
		Assert.Equal(15, pCamera.fieldOfView);

		// From a tilted start, a horizontal drag and 30 more frames must leave the target's pitch
		// of 10 and the holder's yaw of 30 as they were.
		Part("TargetObject").transform.rotation = Quaternion.Euler(10, 23, 0);
		Part("ExteriorCameraHolder").transform.rotation = Quaternion.Euler(5, 30, 0);
		Run("drag 400 300 500 300 10", "frames 30");
		Assert.Equal(10, Pitch("TargetObject"), 1);
		Assert.Equal(30, Yaw("ExteriorCameraHolder"), 1);

		// A touch that begins also presses mouse button 0 at (400, 400), which the GUI sees at y
		// 768 - 400 = 368; the canceled touch after it is only run through, with no assertion.
		Host.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(400, 400) });
		Run("frames 1");
		Host.SetTouches(new Touch { phase = TouchPhase.Canceled, position = new Vector2(400, 400) });
		Run("frames 3");
	}

	[Fact]
	public void InteriorDragLooksRoundAndPinchAndWheelZoomWithinBounds()
	{
		Tap("INTERIOR");
		Run("frames 60");
		float fYaw = Yaw("InteriorCameraHolder");
		Run("drag 400 300 500 300 10");
		Assert.Equal(40, Mathf.DeltaAngle(fYaw, Yaw("InteriorCameraHolder")), 1);

		Run("drag 400 50 400 550 25");
		Assert.Equal(80, Pitch("InteriorCameraHolder"), 1);
		Run("drag 400 550 400 50 60", "drag 400 550 400 50 60");
		Assert.Equal(-80, Pitch("InteriorCameraHolder"), 1);

		Camera pCamera = Part("InteriorCamera").camera;
		Run("pinch 500 300 300 100 10");
		Assert.Equal(70, pCamera.fieldOfView);
		Run("scroll 1");
		// 70 then 67 on scroll 1, and 40 then 43 on scroll -1: each scroll unit moves the field of
		// view 3 degrees the other way, and 40 is the floor.
		Assert.Equal(67, pCamera.fieldOfView);
		Run("pinch 500 300 100 400 10");
		Assert.Equal(40, pCamera.fieldOfView);
		Run("scroll 1");
		Assert.Equal(40, pCamera.fieldOfView);
		Run("scroll -1");
		Assert.Equal(43, pCamera.fieldOfView);

		Transform pHolder = Part("InteriorCameraHolder").transform;
		pHolder.rotation = Quaternion.Euler(20, 40, 0);
		// The seat holder is placed 1.5 times as far out as the camera holder so the move is
		// measurable; after 150 frames the holder must be within 0.01 of it.
		Part("Interior_SeatCamHolder").transform.position = pHolder.position * 1.5f;
		Part("Interior_SeatCamHolder").transform.rotation = pHolder.rotation;
		Tap("SEAT");
		Run("frames 150");
		Assert.True(Vector3.Distance(pHolder.position, Part("Interior_SeatCamHolder").transform.position) < 0.01f);
		Part("Interior_GloveBoxCamHolder").transform.position = pHolder.position;
		Part("Interior_GloveBoxCamHolder").transform.rotation = Quaternion.Euler(10, 20, 0);
		Tap("GLOVE BOX");
		Run("frames 150");
		// Precision 0 compares whole degrees after rounding.
		Assert.Equal(20, Yaw("InteriorCameraHolder"), 0);
	}

	[Fact]
	public void SelfRotationTurnsItsObject()
	{
		new GameObject("Spinner").AddComponent<SelfRotation>().fYRotAngle = 2;
		Run("frames 10");
		// 20 degrees after 10 frames means 2 degrees per frame; scaled by Time.deltaTime it would
		// be about 0.33.
		Assert.Equal(20, Yaw("Spinner"), 2);
	}

	[Fact]
	public void EventListenerHearsTheManagersButtonsWhileEnabled()
	{
		GameObject o = new GameObject("Events");
		o.AddComponent<EventManager>();
		EventListener pListener = o.AddComponent<EventListener>();
		Assert.Contains("XXXXTrue", Log(() => { Host.PressMouseButton(0, new Vector2(500, 500)); Run("frames 1"); }));
		Assert.Contains("XXXXFalse", Log(() => { Host.PressMouseButton(1, new Vector2(500, 500)); Run("frames 1"); }));
		pListener.enabled = false;
		Assert.DoesNotContain("XXXX", Log(() => { Host.PressMouseButton(1, new Vector2(500, 500)); Run("frames 1"); }));
	}

	[Fact]
	public void ExteriorCameraEnablesCarRotationWhichTurnsItsTargetByADrag()
	{
		GameObject pBase = Part("BaseObject");
		GameObject pTurntable = new GameObject("Turntable");
		pTurntable.AddComponent<Rigidbody>();
		GameObject pArm = new GameObject("Arm");
		pArm.AddComponent<Rigidbody>();
		// The object is inactive while the scripts are added and switched off, so activating it
		// tests what its components do on waking: both scripts must come back enabled.
		pBase.SetActive(false);
		CarRotation pRotation = pBase.AddComponent<CarRotation>();
		pRotation.pTarget = pTurntable;
		pRotation.pCameraObject = pArm;
		// 352 degrees reads as -8 through Pitch; the drag is horizontal, so the arm must keep that
		// pitch.
		pArm.transform.rotation = Quaternion.Euler(352, 0, 0);
		pBase.AddComponent<ExteriorCamera>();
		OpenCloseScript pOpenClose = pBase.GetComponent<OpenCloseScript>();
		pRotation.enabled = false;
		pOpenClose.enabled = false;
		pBase.SetActive(true);
		Assert.True(pRotation.enabled && pOpenClose.enabled);

		Run("drag 300 150 500 150 10", "frames 5");
		Assert.True(Mathf.DeltaAngle(0, Yaw("Turntable")) < -10);
		Assert.Equal(-8, Pitch("Arm"), 1);
	}
}
