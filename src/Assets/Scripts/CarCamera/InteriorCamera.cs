/*
 * Drives the interior view by moving and turning a holder object that carries the interior camera.
 * Awake finds that camera and the holder by name, and OnEnable hides the camera, snaps the holder
 * to the holder object for AppModel.eInteriorState and resets eLocalCopy. Each Update compares
 * AppModel.eInteriorState with eLocalCopy. On a change, ToggleInteriorCameraState stores the new
 * target pose and a per-frame blend runs until the holder is close to it. Between blends,
 * one-finger drags look around, while pinches and the scroll wheel zoom by changing the field of
 * view.
 */
using model;
using UnityEngine;
using utils.OpenClose;

namespace utils.CarCamera {
	public class InteriorCamera : MonoBehaviour {
		/// <summary>
		/// Bounds used by the pinch clamp and the scroll checks; the field of view returns to
		/// DEFAULT_FOV whenever the camera is re-targeted.
		/// </summary>
		private const float MIN_FOV = 40.0f;
		private const float MAX_FOV = 70.0f;
		private const float DEFAULT_FOV = 60.0f;
		private const float MIN_VERTICAL_ANGLE = 1.0f;
		/// <summary>
		/// Pitch limit in degrees, applied both ways: ProcessFreeCam clamps the signed pitch to the
		/// range -80 to 80.
		/// </summary>
		private const float MAX_VERTICAL_ANGLE = 80.0f;
		private const float MIN_HORIZONTAL_ANGLE = 90.0f;
		private const float MAX_HORIZONTAL_ANGLE = 270.0f;
		/// <summary>
		/// Degrees of rotation per pixel of touch movement; for example, a 10 px horizontal drag
		/// turns the yaw by 4 degrees and a 10 px vertical drag turns the pitch by 3 degrees.
		/// </summary>
		private const float HORIZONTAL_SPEED = 0.4f;
		private const float VERTICAL_SPEED = 0.3f;
		private const float MAX_TRANSLATION_DISTANCE_IN_POSITIVE_Z = 0.15f;
		private const float MAX_TRANSLATION_DISTANCE_IN_NEGATIVE_Z = 0.25f;
		private const float MAX_SPEED = 300.0f;
		private const float MAX_TIME_FOR_CAM_ANIMATION = 2.0f;
		/// <summary>
		/// Blend fraction per frame. Each frame closes 5% of the remaining gap, so about 36% is
		/// left after 20 frames (0.95^20); the blend is tied to frame rate, not to time.
		/// </summary>
		private const float DELTA_CHANGE = 0.05f;
		
		/// <summary>
		/// True only while exactly one finger is down, set from its Began phase; it gates
		/// drag-to-look.
		/// </summary>
		private bool bScreenTouched = false;
		/// <summary>
		/// While true, Update blends toward the target pose and skips all input.
		/// </summary>
		private bool bAnimate = false;
		private Vector2 oldMousePos, currMousePos;
		
		Camera pCamera 							= null;
		/// <summary>
		/// Pinch gates: each finger must move faster than minPinchSpeed pixels per second, and
		/// varianceInDistances widens the dead zone around no change in finger spacing.
		/// </summary>
		float minPinchSpeed 					= 5.0f;
		float varianceInDistances 				= 5.0f;
		float fHorizontalSpeedOfMovement 		= 0.0f;
		float fVerticalSpeedOfMovement 			= 0.0f;
		GameObject pInteriorCameraHolder		= null;
		Vector3 vInitPosOfInteriorCamera		= Vector3.zero;
		Vector3 vDesiredPosition				= Vector3.zero;
		Quaternion qDesiredRotation				= new Quaternion();
		/// <summary>
		/// Field-of-view step, in degrees, applied on each qualifying pinch frame.
		/// </summary>
		int speed = 4;
		float touchDelta = 0.0f;
		Vector2 currPinchDist = new Vector2(0, 0);
		Vector2 prevPinchDist = new Vector2(0, 0);
		float speedTouch0 = 0.0f;
		float speedTouch1 = 0.0f;
		
		// Use this for initialization
		EInteriorState eLocalCopy = EInteriorState.eInteriorState_None;
		void Start () 
		{
			log ("Start......InteriorCamera");
			currMousePos = oldMousePos = Vector2.zero;
		}
		
		void OnEnable()
		{
			log ("Enabled.....InteriorCamera");
			// The camera stays hidden until Update sees the state change, sets the target and
			// enables it again.
			pCamera.enabled = false;
			
			GameObject pTempHolder	= null;		// used to get to LERP towards the correct holder is set in the model
			
			// Maps each interior state to its holder in the scene by name. If the holder is
			// missing, the method returns before the field of view and eLocalCopy are reset.
			switch (AppModel.eInteriorState) {
			case EInteriorState.eInteriorState_Free: 	
				pTempHolder = GameObject.Find("Interior_FreeCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_Glove:		
				pTempHolder = GameObject.Find("Interior_GloveBoxCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_Seat:		
				pTempHolder = GameObject.Find("Interior_SeatCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_Orvm:		
				pTempHolder = GameObject.Find("Interior_OrvmCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_Steering:	
				pTempHolder = GameObject.Find("Interior_SteeringCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_Window:	
				pTempHolder = GameObject.Find("Interior_WindowCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_RearArmRest:	
				pTempHolder = GameObject.Find("Interior_RearArmRestCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_JumboBox:	
				pTempHolder = GameObject.Find("Interior_JumboBoxCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_ReadingLamp:	
				pTempHolder = GameObject.Find("Interior_ReadingLampCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_SunRoof:	
				pTempHolder = GameObject.Find("Interior_SunroofCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_RearWindscreen:	
				pTempHolder = GameObject.Find("Interior_RearWindscreenCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
			}
			
			// The holder jumps straight to the selected pose here, so the blend that the next
			// Update starts begins already at its target.
			pInteriorCameraHolder.transform.position = pTempHolder.transform.position;
			pInteriorCameraHolder.transform.rotation = pTempHolder.transform.rotation;
			pCamera.fieldOfView = DEFAULT_FOV;
			eLocalCopy = EInteriorState.eInteriorState_None;
			bScreenTouched = false;
		}
		
		void Awake() 
		{
			// Both lookups are by scene name in Awake, so both objects must exist when this
			// component wakes.
			pCamera = GameObject.Find("InteriorCamera").camera;
			pInteriorCameraHolder = GameObject.Find("InteriorCameraHolder");
		}
		
		void InitializeValues()
		{
			
		}
		
		// Update is called once per frame
		void Update () 
		{
			// Change detection against the shared model, which lets other scripts switch the
			// interior viewpoint just by setting AppModel.eInteriorState.
			if(AppModel.eInteriorState != eLocalCopy)
			{
				// The field of view snaps to default only when coming from None; between two real
				// states it eases back to default during the blend.
				if(eLocalCopy == EInteriorState.eInteriorState_None )
				{
					pCamera.fieldOfView = DEFAULT_FOV;
				}
				eLocalCopy = AppModel.eInteriorState;
				ToggleInteriorCameraState();
				// Enables the camera again after OnEnable hid it.
				pCamera.enabled = true;
				bAnimate = true;
			}
			
			if(bAnimate)
			{
				// Slerp treats the positions as vectors from the world origin and moves the holder
				// 5% of the way each frame.
				pInteriorCameraHolder.transform.position = Vector3.Slerp(pInteriorCameraHolder.transform.position, vDesiredPosition, DELTA_CHANGE);
				// Pitch and yaw are blended separately with LerpAngle so they take the short way
				// across 0/360, and roll is forced to 0. For example, a yaw blend from 350 toward
				// 10 steps to 351 rather than backing down.
				pInteriorCameraHolder.transform.rotation = Quaternion.Euler(new Vector3(Mathf.LerpAngle(pInteriorCameraHolder.transform.rotation.eulerAngles.x, qDesiredRotation.eulerAngles.x, DELTA_CHANGE), 
				                                                                Mathf.LerpAngle(pInteriorCameraHolder.transform.rotation.eulerAngles.y, qDesiredRotation.eulerAngles.y, DELTA_CHANGE), 
				                                                                0.0f));
				// For values between 40 and 70, LerpAngle acts as a plain lerp toward the default
				// field of view.
				pCamera.fieldOfView = Mathf.LerpAngle(pCamera.fieldOfView, DEFAULT_FOV, DELTA_CHANGE);
				
				float fDeltaChangeInPos = Vector3.Distance(vDesiredPosition, pInteriorCameraHolder.transform.position);
				// Rotation error is the distance between the (pitch, yaw) pairs in degrees,
				// measured on raw 0 to 360 Euler values.
				float fDeltaChangeInRot = Vector3.Distance(new Vector3(pInteriorCameraHolder.transform.rotation.eulerAngles.x, pInteriorCameraHolder.transform.rotation.eulerAngles.y, 0.0f),
				                                        new Vector3(qDesiredRotation.eulerAngles.x, qDesiredRotation.eulerAngles.y, 0.0f));
				
				// The blend ends only when both errors are under 0.1 degree and 0.001 units; until
				// then, input is ignored.
				if(fDeltaChangeInRot < 0.1 && fDeltaChangeInPos < 0.001)
				{
					bAnimate = false;
				}
			}
			else
			{
				// Input is read only when no blend is running.
				CaptureInput();
			}
		}
		
		/// <summary>
		/// Sets only the target pose from eLocalCopy. If the holder is not found, the previous
		/// target is kept, yet Update still starts a blend toward it.
		/// </summary>
		public void ToggleInteriorCameraState()
		{
			GameObject pTempHolder = null;
			
			switch ( eLocalCopy ) {
			case EInteriorState.eInteriorState_Free: 	
				pTempHolder = GameObject.Find("Interior_FreeCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_Glove:		
				pTempHolder = GameObject.Find("Interior_GloveBoxCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_Seat:		
				pTempHolder = GameObject.Find("Interior_SeatCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_Orvm:		
				pTempHolder = GameObject.Find("Interior_OrvmCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_Steering:	
				pTempHolder = GameObject.Find("Interior_SteeringCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_Window:	
				pTempHolder = GameObject.Find("Interior_WindowCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_RearArmRest:	
				pTempHolder = GameObject.Find("Interior_RearArmRestCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_JumboBox:	
				pTempHolder = GameObject.Find("Interior_JumboBoxCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_ReadingLamp:	
				pTempHolder = GameObject.Find("Interior_ReadingLampCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_SunRoof:	
				pTempHolder = GameObject.Find("Interior_SunroofCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
				
			case EInteriorState.eInteriorState_RearWindscreen:	
				pTempHolder = GameObject.Find("Interior_RearWindscreenCamHolder");
				if(pTempHolder == null)
				{
					return;
				}
				break;
			}
			
			vDesiredPosition = pTempHolder.transform.position;
			qDesiredRotation = pTempHolder.transform.rotation;
		}
		
		void CaptureInput()
		{
			// A shared model flag that lets other scripts suspend interior input.
			if (AppModel.bShouldStopOtherScripts) {
				return;
			}
			
			ProcessFreeCam ();
		}
		
		void ProcessFreeCam()
		{
			if (Input.touchCount > 0) {
				if (Input.touchCount == 1) {
					// Only the Began and Ended phases change the flag; moved or stationary frames
					// keep the current drag going.
					if (Input.GetTouch (0).phase == TouchPhase.Began) {
						bScreenTouched = true;
					} else if (Input.GetTouch (0).phase == TouchPhase.Ended) {
						bScreenTouched = false;
					}
				} else {
					// Any multi-finger touch cancels the drag, so look-around and pinch zoom never
					// run on the same frame.
					bScreenTouched = false;
					
					if (Input.touchCount == 2) {
						if (Input.GetTouch (0).phase == TouchPhase.Moved && Input.GetTouch (1).phase == TouchPhase.Moved) {
							currPinchDist = Input.GetTouch (0).position - Input.GetTouch (1).position;
							// The previous spacing is rebuilt by subtracting each finger's
							// deltaPosition from its current position.
							prevPinchDist = Input.GetTouch (0).position - Input.GetTouch (0).deltaPosition - (Input.GetTouch (1).position - Input.GetTouch (1).deltaPosition);
							
							// Positive when the fingers spread apart. For example, spacing going
							// from 200 px to 212 px gives 12, and 12-5>1 narrows the view by 4
							// degrees. Going from 200 px to 190 px gives -10, and -10+5<=1 widens
							// it by 4. Any change between -4 and 6 does nothing.
							touchDelta = currPinchDist.magnitude - prevPinchDist.magnitude;
							// Finger speed in pixels per second: movement this frame divided by
							// that touch's deltaTime.
							speedTouch0 = Input.GetTouch (0).deltaPosition.magnitude / Input.GetTouch (0).deltaTime;
							speedTouch1 = Input.GetTouch (1).deltaPosition.magnitude / Input.GetTouch (1).deltaTime;

							if (touchDelta + varianceInDistances <= 1.0f && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed) {
								pCamera.fieldOfView = Mathf.Clamp(pCamera.fieldOfView + speed, MIN_FOV, MAX_FOV);
							}
							if (touchDelta - varianceInDistances > 1.0f && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed) {
								pCamera.fieldOfView = Mathf.Clamp(pCamera.fieldOfView - speed, MIN_FOV, MAX_FOV);
							}
						}
					}
				}
			} else {
				bScreenTouched = false;
			}
			
			if (bScreenTouched) {
			
				float fHorizontalRotation = HORIZONTAL_SPEED * Input.GetTouch(0).deltaPosition.x;
				// Negated because a positive Euler x tilts the view downward in Unity, so dragging
				// up makes the view look up.
				float fVerticalRotation = -VERTICAL_SPEED * Input.GetTouch(0).deltaPosition.y;
				
				//update the camera holder rotation
				float xRot = pInteriorCameraHolder.transform.rotation.eulerAngles.x + fVerticalRotation;
				float yRot = pInteriorCameraHolder.transform.rotation.eulerAngles.y + fHorizontalRotation;
				float zRot = 0.0f;
				
				// eulerAngles are reported from 0 to 360. Folding values above 180 into negatives,
				// for example 350 to -10, lets the pitch clamp work around zero.
				if(xRot > 180.0f)
				{
					xRot -= 360.0f;
				}
				if(yRot > 180.0f)
				{
					yRot -= 360.0f;
				}
				// Logs on every frame of a drag, whether or not AppModel.bIsDebug is set.
				Debug.Log(xRot + ":::::" + yRot);
				if(xRot < -MAX_VERTICAL_ANGLE)
				{
					xRot = -MAX_VERTICAL_ANGLE ;
				}
				else if(xRot > MAX_VERTICAL_ANGLE)
				{
					xRot = MAX_VERTICAL_ANGLE ;
				}
				
				// The new pose is rebuilt from pitch and yaw only, with roll held at 0.
				pInteriorCameraHolder.transform.rotation = Quaternion.Euler(new Vector3(xRot, yRot, zRot));
			}
			
			if	( Input.GetAxis("Mouse ScrollWheel") > 0.0f )
			{
				// Each scroll frame steps the view 3 degrees. The bound is checked before the
				// step, not after it.
				if(pCamera.fieldOfView > MIN_FOV)
				{
					pCamera.fieldOfView -= 3.0f ;
				}
			}
			
			else if	( Input.GetAxis("Mouse ScrollWheel") < 0.0f )
			{
				if(pCamera.fieldOfView < MAX_FOV)
				{
					pCamera.fieldOfView += 3.0f ;
				}
			}
		}
		
		void log(string str)
		{
			// Messages print only when AppModel.bIsDebug is set.
			if (AppModel.bIsDebug) {
				Debug.Log (str);
			}
		}
	}
}
