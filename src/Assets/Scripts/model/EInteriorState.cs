/*
 * Enumerates interior states: Free at 0, ten interior parts numbered 1 to 10, and None at 11.
 */
using UnityEngine;

namespace model
{
	public enum EInteriorState
	{
        eInteriorState_Free             = 0,
        eInteriorState_Window           = 1,
        eInteriorState_Seat             = 2,
        eInteriorState_Orvm             = 3,
        eInteriorState_Steering         = 4,
        eInteriorState_Glove            = 5,
        eInteriorState_RearArmRest      = 6,
        eInteriorState_JumboBox         = 7,
        eInteriorState_ReadingLamp      = 8,
        eInteriorState_SunRoof          = 9,
        eInteriorState_RearWindscreen   = 10,
        /// <summary>
        /// None has its own value, 11, separate from Free at 0, so the two never compare equal.
        /// </summary>
        eInteriorState_None             = 11,
	};
}
