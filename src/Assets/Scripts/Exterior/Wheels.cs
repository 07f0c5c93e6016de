/*
 * Enumerates two wheel options, alloys and wheel caps, valued 0 and 1.
 */
using UnityEngine;

public enum EWheels
{
	eWheels_Alloys = 0,
    eWheels_WheelCap = 1,
};
