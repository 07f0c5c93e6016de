/*
 * Two-valued open or closed state, with Open fixed at 0 and Close at 1.
 */
using UnityEngine;

namespace utils.OpenClose
{
	public enum EOpenCloseState
	{
		eOpenCloseState_Open     = 0,
		eOpenCloseState_Close    = 1
	};
}
