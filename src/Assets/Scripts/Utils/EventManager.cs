/*
 * Declares static events. Each frame, a left mouse press raises onPoweredUp(true) and a right
 * press raises onPoweredUp(false), but only if something is subscribed. Static events outlive
 * scene objects, so subscribers must remove themselves.
 */
using UnityEngine;

namespace utils.events {
	public class EventManager : MonoBehaviour {

	public delegate void AssetBundleHandler(AssetBundle bundle);
	public delegate void AssetHandler(GameObject obj);
		
	public delegate void PowerUpHandler (bool flag);
	
	public static event PowerUpHandler onPoweredUp;
	public static event AssetBundleHandler onAssetBundleLoaded;
	public static event AssetHandler onAssetLoaded;
	
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if (Input.GetMouseButtonDown (0) && onPoweredUp != null)
			onPoweredUp (true);
			
		if (Input.GetMouseButtonDown (1) && onPoweredUp != null)
			onPoweredUp (false);
	}
	}
}
