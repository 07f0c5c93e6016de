/*
 * Enumerates the two views, exterior and interior, valued 0 and 1.
 */
using UnityEngine;

namespace model
{
    public enum ECurrentView
    {
		eCurrentView_Exterior		= 0,
		eCurrentView_Interior		= 1,
	};
}
