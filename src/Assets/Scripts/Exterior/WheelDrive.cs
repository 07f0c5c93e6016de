/*
 * Enumerates three wheel drive layouts with fixed integer values 0 to 2.
 */
using UnityEngine;

public enum EWheelDrive
{
	eWheelDrive_Front = 0,
    eWheelDrive_Rear = 1,
    eWheelDrive_4WheelDrive = 2,
};
