/*
 * Declares a click callback that receives an integer id and the OpenCloseObject involved.
 */
using UnityEngine;
using utils.OpenClose;

public delegate void OnObjectClicked(int id, OpenCloseObject refObj);
