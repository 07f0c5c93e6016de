/*
 * Enumerates directions numbered 0 to 9: four straight ones, four diagonals, then None and
 * Default.
 */
using UnityEngine;

namespace utils.Direction
{
	//Direction enums
	public enum EDirection
	{
		eDirection_Left        = 0,
		eDirection_Right       = 1,
		eDirection_Up          = 2,
		eDirection_Down        = 3,
		eDirection_UpLeft      = 4,
		eDirection_DownRight   = 5,
		eDirection_UpRight     = 6,
		eDirection_DownLeft    = 7,
		/// <summary>
		/// None and Default come after all eight directions, so values 8 and 9 name no direction.
		/// </summary>
		eDirection_None        = 8,
		eDirection_Default     = 9
	};
}
