/*
 * Declares a callback that receives an instantiated object, its parent object and the asset
 * bundle.
 */
using UnityEngine;

public delegate void OnAssetLoadedCallbackFunction(GameObject instancedObject, GameObject parentObject, AssetBundle bundle);
