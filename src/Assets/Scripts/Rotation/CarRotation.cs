/*
 * Turns touch gestures on the exterior view into physics: horizontal drags spin pTarget's
 * rigidbody about the world vertical, and vertical drags tilt pCameraObject's rigidbody within
 * limits measured from its starting orientation. Each Update reads touches in CaptureInput, turns
 * movement into a direction and per-axis speeds in ProcessInput, then clamps the tilt in
 * RestrictCamera. FixedUpdate spends those speeds as torque in UpdateCarMovement and clears them.
 * A two-finger pinch changes the exterior camera's field of view directly. Awake needs
 * pCameraObject assigned, and pTarget and pCameraObject both need rigidbodies.
 */
using UnityEngine;
using model;
using utils.Direction;

namespace utils.Rotation {
	/**
	 * Script that provides availability to rotate object and then interact with it
	 **/
	public class CarRotation : MonoBehaviour {
		private const float RADIANS_TO_DEGREE = 57.29578f;
		private const float MAX_SPEED = 300.0f;
		
		/// <summary>
		/// Half-width of the window used by UpdateHorizontalCameraMovement, measured around the
		/// initial angle.
		/// </summary>
		private const float MAX_ANGLE_IN_DEGREES_X = 10.0f;
		/// <summary>
		/// The tilt window is asymmetric around the initial angle: 75 degrees on the positive side
		/// and 15 degrees on the negative side.
		/// </summary>
		private const float MAX_ANGLE_IN_DEGREES_POSITIVE_Y = 75.0f;
		private const float MAX_ANGLE_IN_DEGREES_NEGATIVE_Y = 15.0f;
		/// <summary>
		/// Height band and step for the EDirection overload of UpdateVerticalCameraMovement: the
		/// camera's y stays within 0.2 of its starting height and moves 0.01 per call.
		/// </summary>
		private const float MAX_HEIGHT_OFFSET = 0.2f;
		private const float MIN_TOUCH_MOVEMENT = 30.0f;
		/// <summary>
		/// Used as a cap in the drag formulas and as the multiplier applied to the car's angular
		/// drag when a finger lifts.
		/// </summary>
		private const float MAX_ANGULAR_DRAG = 10.0f;
		private const float CHANGE_IN_Y_PER_DRAG = 0.01f;
		
		private const float MIN_FOV = 45.0f;
		private const float MAX_FOV = 75.0f;
		private const float DEFAULT_FOV = 60.0f;
		
		private Camera pCamera = null;
		
		private bool bAutoRotation = false;
		
		/// <summary>
		/// Screen-space positions of the current and the last consumed touch. ProcessInput compares
		/// them and then moves the previous one up to the current.
		/// </summary>
		private Vector2 vCurrMousePos;
		private Vector2 vPrevMousePos;	
		
		private Vector3 vHorizontalTorque;
		private Vector3 vVerticalTorque;
		
		float minPinchSpeed 	= 5.0f;
		float varianceInDistances = 5.0f;
		int speed = 4;
		float touchDelta 		= 0.0f;
		Vector2 currPinchDist 	= new Vector2 (0, 0);
		Vector2 prevPinchDist 	= new Vector2 (0, 0);
		float speedTouch0 		= 0.0f;
		float speedTouch1 		= 0.0f;
		
		private float fHorizontalSpeedOfMovement = 0.0f;
		private float fVerticalSpeedOfMovement = 0.0f;
		
		/// <summary>
		/// A single scalar taken from the magnitude of the Euler angle vector, folded into -180 to
		/// 180. All tilt limits are offsets from it.
		/// </summary>
		private float fInitialAngleOfCameraFromTargetInDegrees 		= 0.0f;
		private float fCurrentAngleOfCameraFromTargetInDegrees 		= 0.0f;
		/// <summary>
		/// Starting camera height, the reference for the height band.
		/// </summary>
		private float fInitialHeightOfCamera						= 0.0f;
		
		private bool bScreenTouched = false;
		
		private EDirection eGestureMovementDirection = EDirection.eDirection_Default;
		private EDirection eCarMovementDirection = EDirection.eDirection_Default;
		
		/// <summary>
		/// Restored in OnEnable so each entry into the exterior view starts from the same tilt.
		/// </summary>
		private Quaternion qInitialRotationOfExteriorCameraObj;
		private Vector3 vInitialPositionOfExteriorCameraObj;
		
		/// <summary>
		/// Set in the inspector: pTarget is the body spun by horizontal drags, and pCameraObject is
		/// the pivot tilted by vertical drags.
		/// </summary>
		public GameObject pTarget;
		public GameObject pCameraObject;
		
		// Use this for initialization
		void Start () 
		{


		}
		
		void Awake()
		{
			// Awake reads pCameraObject directly, so it must be assigned before this component
			// wakes.
			pCamera = GameObject.Find("ExteriorCamera").camera;
			qInitialRotationOfExteriorCameraObj = pCameraObject.transform.rotation;
			// For example, a rotation of (20, 0, 0) gives 20, and (0, 350, 0) gives 350, which
			// folds to -10. A tilt combined with a turn, such as (20, 30, 0), gives about 36.06.
			fInitialAngleOfCameraFromTargetInDegrees = pCameraObject.transform.rotation.eulerAngles.magnitude;
			if(fInitialAngleOfCameraFromTargetInDegrees > 180.0f)
			{
				fInitialAngleOfCameraFromTargetInDegrees = -(360.0f - fInitialAngleOfCameraFromTargetInDegrees);
			}
			fInitialHeightOfCamera = pCamera.transform.position.y;
		}
		
		void OnEnable()
		{
			// The reset is skipped until both the camera and the target are available.
			if(pCamera == null || pTarget == null)
			{
				return;
			}
			
			pCamera.fieldOfView = DEFAULT_FOV;
			eCarMovementDirection = EDirection.eDirection_Right;
			pCameraObject.transform.rotation = qInitialRotationOfExteriorCameraObj;
			bScreenTouched = false;
		}
		
		// Update is called once per frame
		void Update () 
		{
			if(pTarget == null || pCamera == null)
			{
				return ;
			}
			
			// The order matters: touches are read, then turned into speeds, then the tilt is
			// clamped, all once per rendered frame. FixedUpdate uses the latest speeds.
			CaptureInput();
			ProcessInput();
			
			RestrictCamera();
		}
		
		void RestrictCamera()
		{
			// Uses the same magnitude-and-fold measure as Awake, so the comparison uses the same
			// units as the stored initial angle.
			float fCurrAngle = pCameraObject.transform.rotation.eulerAngles.magnitude;
			if(fCurrAngle > 180.0f)
			{
				fCurrAngle = -(360.0f - fCurrAngle);
			}
			
			// For example, with an initial angle of 20 the allowed range is -5 to 95. At -8 the
			// pivot is set to Euler(-5, 0, 0) and its spin stopped; note that this rotation drops
			// the y and z angles.
			if(fCurrAngle < fInitialAngleOfCameraFromTargetInDegrees - MAX_ANGLE_IN_DEGREES_NEGATIVE_Y)
			{
				pCameraObject.transform.rotation = Quaternion.Euler(new Vector3(fInitialAngleOfCameraFromTargetInDegrees - MAX_ANGLE_IN_DEGREES_NEGATIVE_Y, 0.0f, 0.0f));
				pCameraObject.rigidbody.angularVelocity = Vector3.zero;
			}
			else if(fCurrAngle > fInitialAngleOfCameraFromTargetInDegrees + MAX_ANGLE_IN_DEGREES_POSITIVE_Y)
			{
				pCameraObject.transform.rotation = Quaternion.Euler(new Vector3(fInitialAngleOfCameraFromTargetInDegrees + MAX_ANGLE_IN_DEGREES_POSITIVE_Y, 0.0f, 0.0f));
				pCameraObject.rigidbody.angularVelocity = Vector3.zero;
			}
		}
		
		void RotateCar()
		{
			if(!bAutoRotation)
			{
				return;
			}
			
			// Only acts when bAutoRotation is set. Below a spin speed of about 0.346 (the length
			// of (0.2, 0.2, 0.2)), drag is removed so the car coasts. Below about 0.087 (the
			// length of (0.05, 0.05, 0.05)), the spin is stopped outright.
			if(eCarMovementDirection == EDirection.eDirection_Left)
			{
				if(pTarget.rigidbody.angularVelocity.magnitude < (Vector3.one / 5.0f).magnitude)
				{
					pTarget.rigidbody.angularDrag = 0.0f;
				}
			}
			else if(eCarMovementDirection == EDirection.eDirection_Right)
			{
				if(pTarget.rigidbody.angularVelocity.magnitude < (Vector3.one / 5.0f).magnitude)
				{
					pTarget.rigidbody.angularDrag = 0.0f;
				}
			}
			
			if(pTarget.rigidbody.angularVelocity.magnitude < (Vector3.one / 20.0f).magnitude)
			{
				pTarget.rigidbody.angularVelocity = Vector3.zero;
			}
		}
		
		void FixedUpdate()
		{
			// Torque is applied on the physics step, using the speeds that Update computed since
			// the last step.
			UpdateCarMovement();
			
			RotateCar();
		}
		
		void CaptureInput()
		{
			new WaitForEndOfFrame();
			if ( AppModel.bShouldStopOtherScripts ) {
				return;
			}
			
			if( Input.touchCount > 0)
			{
				if(Input.touchCount == 1)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Began)
					{
						// vPrevMousePos is seeded from Input.mousePosition while vCurrMousePos
						// comes from the touch below, so the first ProcessInput compares those two
						// sources.
						bScreenTouched = true;
						//set the previous position to the position where the user is touching
						vPrevMousePos = Input.mousePosition;
					}
					else if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						bScreenTouched = false;
						// When the finger lifts, the drag from the last flick is multiplied by 10;
						// for example 1.5 becomes 15, so the spin settles quickly.
						pTarget.rigidbody.angularDrag = pTarget.rigidbody.angularDrag * MAX_ANGULAR_DRAG;
					}
					
					// Also updated on the Ended frame, but ProcessInput ignores it because
					// bScreenTouched is already false.
					vCurrMousePos = Input.GetTouch(0).position;
				}
				else
				{
					// Multi-finger input cancels the drag and zeroes both positions, so the next
					// drag starts fresh.
					bScreenTouched = false;
					vCurrMousePos = Vector3.zero;
					vPrevMousePos = Vector3.zero;

					if(Input.touchCount == 2)
					{
						if(Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Moved)
						{

							currPinchDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
							prevPinchDist = (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) -  
								(Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition);

							// The same pinch rule as the interior camera: the field of view
							// narrows by 4 when spacing grows by more than 6 px and widens by 4
							// when it shrinks by 4 px or more, clamped to 45 to 75 here.
							touchDelta = currPinchDist.magnitude - prevPinchDist.magnitude;
							speedTouch0 = Input.GetTouch(0).deltaPosition.magnitude / Input.GetTouch(0).deltaTime;
							speedTouch1 = Input.GetTouch(1).deltaPosition.magnitude / Input.GetTouch(1).deltaTime;

							if (touchDelta + varianceInDistances <= 1.0f && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed) {
								pCamera.fieldOfView = Mathf.Clamp(pCamera.fieldOfView + speed, MIN_FOV, MAX_FOV);
							}
							if (touchDelta - varianceInDistances > 1.0f && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed) {
								pCamera.fieldOfView = Mathf.Clamp(pCamera.fieldOfView - speed, MIN_FOV, MAX_FOV);
							}

						}
					}
				}
			}
		}
		void ProcessInput()
		{
			// Runs only during a one-finger drag that moved since the last consumed position.
			if(bScreenTouched && vCurrMousePos != vPrevMousePos )
			{
				eGestureMovementDirection = DirectionManager.Get2DDirection(vCurrMousePos, vPrevMousePos);
				
				Vector2 vTempCurrMousePos = vCurrMousePos;
				Vector2 vTempPrevMousePos = vPrevMousePos;
				vTempCurrMousePos.y = vTempPrevMousePos.y = 0.0f;
				// Movement is split into its x and y parts, each capped at 300. For example, a
				// move of (40, -15) gives a horizontal speed of 40 and a vertical speed of 15.
				fHorizontalSpeedOfMovement = Mathf.Min((vTempCurrMousePos - vTempPrevMousePos).magnitude, MAX_SPEED );
				
				vTempCurrMousePos = vCurrMousePos;
				vTempPrevMousePos = vPrevMousePos;
				vTempCurrMousePos.x = vTempPrevMousePos.x = 0.0f;
				fVerticalSpeedOfMovement = Mathf.Min((vTempCurrMousePos - vTempPrevMousePos).magnitude, MAX_SPEED );
				
				// Moving the previous position up means the next frame measures only new motion.
				vPrevMousePos = vCurrMousePos;
			}
		}
		
		void UpdateCarMovement()
		{
			// Each speed is used once and then zeroed, so a single drag frame gives one impulse.
			// If several Updates run between physics steps, only the last one's speed is applied.
			if(fHorizontalSpeedOfMovement > 0)
			{
				vHorizontalTorque = Vector3.zero;
				// Left-leaning gestures spin about +up and right-leaning ones about -up. A pure Up
				// or Down gesture leaves zero torque but still resets the drag.
				if(eGestureMovementDirection == EDirection.eDirection_Left || eGestureMovementDirection == EDirection.eDirection_DownLeft
				   || eGestureMovementDirection == EDirection.eDirection_UpLeft)
				{
					vHorizontalTorque = Vector3.up * fHorizontalSpeedOfMovement;
					eCarMovementDirection = EDirection.eDirection_Left;
				}
				else if(eGestureMovementDirection == EDirection.eDirection_Right || eGestureMovementDirection == EDirection.eDirection_DownRight
				        || eGestureMovementDirection == EDirection.eDirection_UpRight)
				{
					vHorizontalTorque = Vector3.down * fHorizontalSpeedOfMovement;
					eCarMovementDirection = EDirection.eDirection_Right;
				}
				// Drag is 300/(speed+100), for example 2 at speed 50. For speeds up to 300 this
				// stays between 0.75 and just under 3, so faster flicks spin longer. The torque is
				// tripled.
				pTarget.rigidbody.angularDrag = Mathf.Min(MAX_SPEED / (fHorizontalSpeedOfMovement + 100.0f), MAX_ANGULAR_DRAG);
				pTarget.rigidbody.AddTorque(vHorizontalTorque * 3.0f);
				fHorizontalSpeedOfMovement = 0.0f;
			}
			
			if(fVerticalSpeedOfMovement > 0)
			{
				vVerticalTorque = Vector3.zero;
				
				if(eGestureMovementDirection == EDirection.eDirection_Up || eGestureMovementDirection == EDirection.eDirection_UpLeft ||
				   eGestureMovementDirection == EDirection.eDirection_UpRight)
				{
					// Up-leaning gestures push about -x and down-leaning ones about +x. The drag
					// formula here is capped at 50 instead of 10.
					vVerticalTorque = Vector3.left * fVerticalSpeedOfMovement;	
				}
				else if(eGestureMovementDirection == EDirection.eDirection_Down || eGestureMovementDirection == EDirection.eDirection_DownRight ||
				        eGestureMovementDirection == EDirection.eDirection_DownLeft)
				{
					vVerticalTorque = Vector3.right * fVerticalSpeedOfMovement;	
				}
				
				UpdateVerticalCameraMovement(vVerticalTorque, Mathf.Min(MAX_SPEED / (fVerticalSpeedOfMovement + 100.0f), 50.0f) );
				fVerticalSpeedOfMovement = 0.0f;
			}
		}
		
		/// <summary>
		/// Applies torque and drag only while the folded angle is inside plus or minus 10 degrees
		/// of the initial angle, or while the torque points back from an edge; otherwise it stops
		/// the spin.
		/// </summary>
		void UpdateHorizontalCameraMovement(Vector3 torque, float drag)
		{
			fCurrentAngleOfCameraFromTargetInDegrees = pCameraObject.transform.rotation.eulerAngles.magnitude;
			
			if(IsAngleInRange(fInitialAngleOfCameraFromTargetInDegrees - MAX_ANGLE_IN_DEGREES_X, 
			                  fInitialAngleOfCameraFromTargetInDegrees + MAX_ANGLE_IN_DEGREES_X, fCurrentAngleOfCameraFromTargetInDegrees, torque, "horizontal"))
			{
				pCameraObject.rigidbody.angularDrag = drag;
				pCameraObject.rigidbody.AddTorque(torque);
			}
			else
			{
				pCameraObject.rigidbody.angularVelocity = Vector3.zero;
			}
		}
		
		void UpdateVerticalCameraMovement(Vector3 torque, float drag)
		{
			fCurrentAngleOfCameraFromTargetInDegrees = pCameraObject.transform.rotation.eulerAngles.magnitude;
		
			// Uses the tilt window from initial-15 to initial+75, and halves the torque before
			// applying it.
			if(IsAngleInRange(fInitialAngleOfCameraFromTargetInDegrees - MAX_ANGLE_IN_DEGREES_NEGATIVE_Y, 
			                  fInitialAngleOfCameraFromTargetInDegrees + MAX_ANGLE_IN_DEGREES_POSITIVE_Y, fCurrentAngleOfCameraFromTargetInDegrees, torque, "vertical"))
			{
				pCameraObject.rigidbody.angularDrag = drag;
				pCameraObject.rigidbody.AddTorque(torque / 2.0f);
			}
			else
			{
				// Outside the window and pushing further out, the pivot's spin is stopped instead.
				pCameraObject.rigidbody.angularVelocity = Vector3.zero;
			}
		}
		
		/// <summary>
		/// Steps the camera height directly rather than by torque, moving at most 0.01 per call
		/// within the height band.
		/// </summary>
		void UpdateVerticalCameraMovement(EDirection dir)
		{
			Vector3 tempCamPos = pCamera.transform.position;
			
			if(dir == EDirection.eDirection_Up)
			{
				if(pCamera.transform.position.y < fInitialHeightOfCamera + MAX_HEIGHT_OFFSET)
				{
					tempCamPos.y += CHANGE_IN_Y_PER_DRAG;
				}
			}
			else if(dir == EDirection.eDirection_Down)
			{
				if(pCamera.transform.position.y > fInitialHeightOfCamera - MAX_HEIGHT_OFFSET)
				{
					tempCamPos.y -= CHANGE_IN_Y_PER_DRAG;
				}
			}
			 
			pCamera.transform.position = tempCamPos;
		}
		
		/// <summary>
		/// Folds the angle as Awake does, then returns true strictly inside the range. At or past
		/// an edge it returns true only when the torque's unit direction matches the one paired
		/// with that edge. The torque is built as an axis vector times a positive speed, so the
		/// exact equality of normalized vectors holds for those torques.
		/// </summary>
		bool IsAngleInRange(float startAngle, float endAngle, float angleToBeTested, Vector3 torque, string axis)
		{
			float fTempValue = 0.0f;
			
			bool bWithinAngle = false;
			if(angleToBeTested > 180.0f)
			{
				fTempValue = -(360.0f - angleToBeTested);
			}
			else
			{
				fTempValue = angleToBeTested;
			}
			
			if(fTempValue > startAngle && fTempValue < endAngle)
			{
				bWithinAngle = true;
			}
			else if(axis == "horizontal")
			{
				if(fTempValue <= startAngle && torque.normalized == Vector3.up)
				{
					return true;
				}
				else if(fTempValue >= endAngle && torque.normalized == Vector3.down)
				{
					return true;
				}
			}
			else if(axis == "vertical")
			{
				// Vertical pairs: +x torque is allowed at or below the start, and -x at or above
				// the end. For example, with start 5, end 95 and a current angle of 2, a -x torque
				// returns false.
				if(fTempValue <= startAngle && torque.normalized == Vector3.right)
				{
					return true;
				}
				else if(fTempValue >= endAngle && torque.normalized == Vector3.left)
				{
					return true;
				}
			}
			
			return bWithinAngle;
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
