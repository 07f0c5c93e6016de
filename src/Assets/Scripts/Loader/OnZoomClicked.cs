/*
 * Declares a zoom callback that passes a single Texture to the listener.
 */
using UnityEngine;

public delegate void OnZoomClicked(Texture tex);
