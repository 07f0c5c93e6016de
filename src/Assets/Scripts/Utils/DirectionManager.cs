/*
 * Sorts the movement from previous to current into one of eight directions, or none. Each axis
 * counts only when it moves more than 5 while the other axis moves less than 30. The flags, the
 * difference and the result are kept in static fields, so all calls share that state.
 * Get3DDirection ignores its arguments and returns whatever the latest Get2DDirection call stored.
 */
using UnityEngine;

namespace utils.Direction {
public class DirectionManager {
	
	private const float RADIANS_TO_DEGREE = 57.29578f;
	/// <summary>
	/// Distance is never negative, so while this is zero the early exit in Get2DDirection never
	/// fires.
	/// </summary>
	private const float MIN_DISTANCE_TO_AFFECT_MOVEMENT = 0.00f;
	private const float MIN_CHANGE_IN_Y_TO_AFFECT_MOVEMENT = 5;
	private const float MIN_CHANGE_IN_X_TO_AFFECT_MOVEMENT = 5;
	private const int DIRECTION_LEFT = 0;
	private const int DIRECTION_RIGHT = 1;
	private const int DIRECTION_UP = 2;
	private const int DIRECTION_DOWN = 3;
	
	private static EDirection eMovementDirection;
	private static Vector2 vDirection2D;
	private static Vector2 vDirection3D;
	/// <summary>
	/// One flag per direction, indexed by the DIRECTION_ constants and cleared at the start of
	/// every call.
	/// </summary>
	private static byte[] directions = new byte[4];
	
	public static EDirection Get3DDirection(Vector3 current, Vector3 previous) {		
		return eMovementDirection;
	}
	
	public static EDirection Get2DDirection(Vector2 current, Vector2 previous) {
		
		for(int i=0; i<4; i++) {
			directions[i] = 0;
		}
		
		vDirection2D =  current - previous;		
		
		if(Vector2.Distance (current, previous) < MIN_DISTANCE_TO_AFFECT_MOVEMENT) {
			return EDirection.eDirection_None;
		}
		
		// For a difference of (10, 20), both RIGHT and UP are set, giving UpRight. For (10, 40),
		// only UP is set, because |y| is not below 30. For (40, 40) or (3, 3), no flag is set,
		// giving None.
		if(vDirection2D.x > MIN_CHANGE_IN_X_TO_AFFECT_MOVEMENT && Mathf.Abs(vDirection2D.y) < 30.0f) {
			directions[ DIRECTION_RIGHT ] = 1;
		}
		if(vDirection2D.x < -MIN_CHANGE_IN_X_TO_AFFECT_MOVEMENT && Mathf.Abs(vDirection2D.y) < 30.0f) {
			directions[ DIRECTION_LEFT ] = 1;
		}
		if(vDirection2D.y > MIN_CHANGE_IN_Y_TO_AFFECT_MOVEMENT && Mathf.Abs(vDirection2D.x) < 30.0f) {
			directions[ DIRECTION_UP ] = 1;
		} 
		if(vDirection2D.y <  -MIN_CHANGE_IN_Y_TO_AFFECT_MOVEMENT && Mathf.Abs(vDirection2D.x) < 30.0f) {
			directions[ DIRECTION_DOWN ] = 1;
		} 
			
		// The same axis cannot have both of its flags set, so these eight checks cover every
		// non-empty combination, and the else catches the case where no flag is set.
		if(directions[DIRECTION_LEFT] == 1 && directions[DIRECTION_RIGHT] == 0 && directions[DIRECTION_UP] == 0 && directions[DIRECTION_DOWN] == 0) {
			eMovementDirection = EDirection.eDirection_Left;
		}
		else if(directions[DIRECTION_LEFT] == 0 && directions[DIRECTION_RIGHT] == 1 && directions[DIRECTION_UP] == 0 && directions[DIRECTION_DOWN] == 0) {
			eMovementDirection = EDirection.eDirection_Right;
		}
		else if(directions[DIRECTION_LEFT] == 0 && directions[DIRECTION_RIGHT] == 0 && directions[DIRECTION_UP] == 1 && directions[DIRECTION_DOWN] == 0) {
			eMovementDirection = EDirection.eDirection_Up;
		}
		else if(directions[DIRECTION_LEFT] == 0 && directions[DIRECTION_RIGHT] == 0 && directions[DIRECTION_UP] == 0 && directions[DIRECTION_DOWN] == 1) {
			eMovementDirection = EDirection.eDirection_Down;
		}
		else if(directions[DIRECTION_LEFT] == 1 && directions[DIRECTION_RIGHT] == 0 && directions[DIRECTION_UP] == 1 && directions[DIRECTION_DOWN] == 0) {
			eMovementDirection = EDirection.eDirection_UpLeft;
		}
		else if(directions[DIRECTION_LEFT] == 1 && directions[DIRECTION_RIGHT] == 0 && directions[DIRECTION_UP] == 0 && directions[DIRECTION_DOWN] == 1) {
			eMovementDirection = EDirection.eDirection_DownLeft;
		}
		else if(directions[DIRECTION_LEFT] == 0 && directions[DIRECTION_RIGHT] == 1 && directions[DIRECTION_UP] == 1 && directions[DIRECTION_DOWN] == 0) {
			eMovementDirection = EDirection.eDirection_UpRight;
		}
		else if(directions[DIRECTION_LEFT] == 0 && directions[DIRECTION_RIGHT] == 1 && directions[DIRECTION_UP] == 0 && directions[DIRECTION_DOWN] == 1) {
			eMovementDirection = EDirection.eDirection_DownRight;
		}
		else {
			eMovementDirection = EDirection.eDirection_None;
		}
		
		return eMovementDirection;
	}
}
}
