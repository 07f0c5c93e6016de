/*
 * Declares a click callback that receives the clicked button as an integer id.
 */
using UnityEngine;

public delegate void OnButtonClicked(int buttonid);
