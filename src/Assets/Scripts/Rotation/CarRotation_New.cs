/*
 * Rotates a car model and tilts a camera from touch input. A one-finger drag turns pTargetObject
 * around Y and pitches pCameraObject around X. A two-finger pinch changes the field of view of
 * Camera.main in steps, and after the finger lifts, the car keeps turning with a velocity that
 * shrinks every frame. SetCameraPosition starts a smooth move toward a given car rotation, camera
 * rotation and field of view. While that move runs it replaces input handling, until all three are
 * within 0.1 of their targets. Nothing runs unless both objects are assigned before Start.
 */
using UnityEngine;
using utils.Direction;

public class CarRotation_New : MonoBehaviour {
	
	private const float HORIZONTAL_SPEED = 0.4f;
	private const float VERTICAL_SPEED = 0.3f;
	/// <summary>
	/// Camera pitch is kept between -15 and +75 degrees once it is expressed in the -180..180
	/// range.
	/// </summary>
	private const float MAX_ANGLE_IN_DEGREES_POSITIVE_Y = 75;
	private const float MAX_ANGLE_IN_DEGREES_NEGATIVE_Y = 15;
	/// <summary>
	/// Pinch zoom keeps the field of view between 15 and 40.
	/// </summary>
	private const float MIN_FOV = 15;
	private const float MAX_FOV = 40;
	private const float DELTA_FOV = 3;
	/// <summary>
	/// Caps the spin velocity carried after release at 20 degrees per frame. It then loses 1 each
	/// frame until it is at most 1, when it drops to 0.
	/// </summary>
	private const float MAX_VEL_ROTATION = 20;
	private const float DELTA_VEL_ROTATION = 1;
	private const float VEL_ROTATION_THRESHHOLD = 1;
	/// <summary>
	/// Each frame of SetCameraPosition's animation covers 5% of the remaining gap.
	/// </summary>
	private const float DELTA_CHANGE = 0.05f;
	private const float DEFAULT_FOV = 30;
	
	public GameObject pTargetObject;
	public GameObject pCameraObject;
	
	private Camera pCamera;
	private bool bInitialized = false;
	private bool bScreenTouched = false;
	private Vector2 vMousePos = new Vector2(0, 0);
	private Vector2 oldMousePos;
	private Vector2 currMousePos;
	private float touchDelta;
	private float speedTouch0;
	private float speedTouch1;
	private float fVelOfRotation = 0;
	private float xRot = 0;
	private float yRot = 0;
	private float h = 0;
	private float v = 0;
	private bool bAnimateCam = false;
	private Vector3 vDestCarRot;
	private Vector3 vDestCamRot;
	private float fDestCamFov;
	/// <summary>
	/// Both fingers must move faster than 5 pixels per second, and the change in distance must pass
	/// a dead zone of 5 pixels, before a pinch counts.
	/// </summary>
	private float minPinchSpeed = 5f;
	private float varianceInDistances = 5f;
	private int speed = 4;
	private Vector2 currPinchDist = new Vector2(0, 0);
	private Vector2 prevPinchDist = new Vector2(0, 0);
	
	/// <summary>
	/// The bInitialized check is made only here, so objects assigned later never enable Update.
	/// </summary>
	void Start() {
		if(pTargetObject != null && pCameraObject != null) {
			bInitialized = true;
		}
		
		bScreenTouched = false;
		fVelOfRotation = 0;
		
		pCamera = Camera.main;
		pCamera.fieldOfView = DEFAULT_FOV;
		
		currMousePos = oldMousePos = Vector2.zero;
	}
	
	public void ResetCamera() {
		pCamera.fieldOfView = DEFAULT_FOV;
		// 352 degrees of pitch is -8 in signed form. The car's yaw is left unchanged.
		pCameraObject.transform.rotation = Quaternion.Euler(new Vector3(352.0f, 0, 0));
	}
	
	private void ProcessInput() {
		if(Input.touchCount > 0){
		
		// A drag starts only when exactly one finger begins. Any second finger cancels it, so a
		// pinch never rotates the car.
		bool bfingerCount1 = Input.touchCount == 1;
		if(bfingerCount1 && Input.GetTouch(0).phase == TouchPhase.Began) {
			bScreenTouched = true;
		}
		if (bfingerCount1 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)) {
			bScreenTouched = false;
		}
		if(!bfingerCount1) {
			bScreenTouched = false;
		}
		
		if(Input.touchCount == 2){
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				if(Input.GetTouch(1).phase == TouchPhase.Moved){
					currPinchDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
					// The previous finger spacing is rebuilt by subtracting each touch's
					// deltaPosition from its current position.
					prevPinchDist = (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition);
					touchDelta = currPinchDist.magnitude - prevPinchDist.magnitude;
					speedTouch0 = Input.GetTouch(0).deltaPosition.magnitude / Input.GetTouch(0).deltaTime;
					speedTouch1 = Input.GetTouch(1).deltaPosition.magnitude / Input.GetTouch(1).deltaTime;
					
					// With the dead zone, a change in spacing of -4 or less adds 4 to the FOV,
					// more than 6 subtracts 4, and anything in between does nothing. For example,
					// fingers closing by 10 pixels move the FOV from 30 to 34.
					if(touchDelta + varianceInDistances <= 1 && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed) {
						pCamera.fieldOfView = Mathf.Clamp(pCamera.fieldOfView + speed, MIN_FOV, MAX_FOV);
					}
					if(touchDelta - varianceInDistances > 1 && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed) {
						pCamera.fieldOfView = Mathf.Clamp(pCamera.fieldOfView - speed, MIN_FOV, MAX_FOV);
					}
				}
			}
		}
		
		
		}
		if(bScreenTouched == true) {
				// Drag pixels are scaled: a 50-pixel horizontal drag gives h = 20, which turns the
				// car 20 degrees the other way.
				h = HORIZONTAL_SPEED * Input.GetTouch(0).deltaPosition.x;
				v = -VERTICAL_SPEED * Input.GetTouch(0).deltaPosition.y;
			xRot = pCameraObject.transform.rotation.eulerAngles.x + v;
			yRot = pTargetObject.transform.rotation.eulerAngles.y - h;
			
			// eulerAngles reports 0..360, so values above 180 are shifted to negative before
			// clamping. For example, a pitch of 350 becomes -10 and stays within the range.
			if(xRot > 180) {
				xRot = xRot - 360;
			}
			if(yRot > 180) {
				yRot = yRot - 360;
			}
			
			if(xRot < -MAX_ANGLE_IN_DEGREES_NEGATIVE_Y) {
				xRot = -MAX_ANGLE_IN_DEGREES_NEGATIVE_Y;
			}
			else if(xRot > MAX_ANGLE_IN_DEGREES_POSITIVE_Y) {
				xRot = MAX_ANGLE_IN_DEGREES_POSITIVE_Y;
			}

			// The last drag step, capped at ±20, becomes the spin velocity, so letting go keeps
			// the car turning.
			fVelOfRotation = h;
			if(fVelOfRotation > MAX_VEL_ROTATION) {
				fVelOfRotation = MAX_VEL_ROTATION;
			}
			else if(fVelOfRotation < -MAX_VEL_ROTATION) {
				fVelOfRotation = -MAX_VEL_ROTATION;
			}
			
			pTargetObject.transform.rotation = Quaternion.Euler(pTargetObject.transform.rotation.eulerAngles.x, yRot, pTargetObject.transform.rotation.eulerAngles.z);
			pCameraObject.transform.rotation = Quaternion.Euler(xRot, pCameraObject.transform.rotation.eulerAngles.y, pCameraObject.transform.rotation.eulerAngles.z);
		}
		else {
			// With no drag, the velocity is damped first and then applied to the car's yaw.
			ApplyDamp();
			yRot = pTargetObject.transform.rotation.eulerAngles.y - fVelOfRotation;
			pTargetObject.transform.rotation = Quaternion.Euler(pTargetObject.transform.rotation.eulerAngles.x, yRot, pTargetObject.transform.rotation.eulerAngles.z);
		}
	}
	
	void Update() {
		if(bInitialized == false) {
			return;
		}

		if(bAnimateCam) {
			pTargetObject.transform.rotation = Quaternion.Euler(new Vector3(Mathf.LerpAngle(pTargetObject.transform.rotation.eulerAngles.x, vDestCarRot.x, DELTA_CHANGE), Mathf.LerpAngle(pTargetObject.transform.rotation.eulerAngles.y, vDestCarRot.y, DELTA_CHANGE), Mathf.LerpAngle(pTargetObject.transform.rotation.eulerAngles.z, vDestCarRot.z, DELTA_CHANGE)));
			pCameraObject.transform.rotation = Quaternion.Euler(new Vector3(Mathf.LerpAngle(pCameraObject.transform.rotation.eulerAngles.x, vDestCamRot.x, DELTA_CHANGE), Mathf.LerpAngle(pCameraObject.transform.rotation.eulerAngles.y, vDestCamRot.y, DELTA_CHANGE), Mathf.LerpAngle(pCameraObject.transform.rotation.eulerAngles.z, vDestCamRot.z, DELTA_CHANGE)));
			// The field of view also moves 5% of the remaining gap each frame.
			pCamera.fieldOfView = Mathf.LerpAngle(pCamera.fieldOfView, fDestCamFov, DELTA_CHANGE);
			
			Vector3 vCarRot = pTargetObject.transform.rotation.eulerAngles;
			Vector3 vCurrCamRot = pCameraObject.transform.rotation.eulerAngles;
			
			// Rotations are compared as raw euler vectors in the 0..360 range, so the animation
			// only ends for targets given in that range.
			if (Vector3.Distance(vCurrCamRot, vDestCamRot) < 0.1f && Vector3.Distance(vCarRot, vDestCarRot) < 0.1f && Mathf.Abs(pCamera.fieldOfView - fDestCamFov) < 0.1f) {
				bAnimateCam = false;
			}
			
			// Clears any drag in progress so it does not resume when the animation ends.
			bScreenTouched = false;
		}
		else{
		ProcessInput();
		}
	}
	
	/// <summary>
	/// A velocity of 5 goes 4, 3, 2, 1 over four frames. At 1 it is no longer above the threshold,
	/// so it becomes 0 on the fifth frame. Negative values mirror this.
	/// </summary>
	private void ApplyDamp() {
		if(Mathf.Abs(fVelOfRotation) > VEL_ROTATION_THRESHHOLD) {
			if(fVelOfRotation > 0) {
				fVelOfRotation = fVelOfRotation - DELTA_VEL_ROTATION;
			}
			else if(fVelOfRotation < 0) {
				fVelOfRotation = fVelOfRotation + DELTA_VEL_ROTATION;
			}
		}
		else {
			fVelOfRotation = 0;
		}
	}

	
	/// <summary>
	/// The new targets take effect from the next Update, which then ignores touch input until they
	/// are reached.
	/// </summary>
	public void SetCameraPosition(Vector3 carRot, Vector3 camRot, float camFov) {
		vDestCarRot = carRot;
		vDestCamRot = camRot;
		fDestCamFov = camFov;
		
		bAnimateCam = true;
	}
}
