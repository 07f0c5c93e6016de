/*
 * Enumerates three asset bundle kinds (variant, alloy and accessory), valued 0 to 2.
 */
using UnityEngine;

namespace model
{
    public enum EBundleType
    {
        eBundleType_Variant = 0,
        eBundleType_Alloy   = 1,
        eBundleType_Accessory = 2,
    };
}
