/*
 * Declares a removal callback that receives an integer id and a type name string.
 */
using UnityEngine;

public delegate void OnObjectRemovedFromSummary(int id, string type);
