/*
 * Enumerates three car window options with fixed integer values 0 to 2.
 */
using UnityEngine;

public enum ECarWindowType
{
	eCarWindow_Manual = 0,
    eCarWindow_OnlyFrontAuto = 1,
    eCarWindow_Auto = 2,
};
