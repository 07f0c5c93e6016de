/*
 * Enumerates customization steps numbered 0 to 4, with Done after accessories as the highest
 * value.
 */
using UnityEngine;

namespace model
{
    public enum ECurrentCustomization
    {
		eCurrentCustomization_Variants		= 0,
		eCurrentCustomization_Alloys		= 1,
		eCurrentCustomization_Colors		= 2,
		eCurrentCustomization_Accessories	= 3,
		eCurrentCustomization_Done			= 4,
	};
}
