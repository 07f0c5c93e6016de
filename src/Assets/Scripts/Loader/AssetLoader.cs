/*
 * Downloads an asset bundle in a coroutine, can create one object from it, and passes the result
 * to a callback supplied by the caller. While this happens, OnGUI draws a percentage label in the
 * top-right corner until progress reaches 100. LoadAssetBundle writes every request parameter into
 * fields, and DownloadAndCache reads those fields after the download finishes. A second call made
 * while a download is still running therefore changes what the first download creates and who it
 * reports to. Builds other than STANDALONE go through Unity's versioned bundle cache; STANDALONE
 * builds fetch the URL directly each time.
 */
using UnityEngine;
using System.Collections;
using model;

namespace utils.DataLoader {

public class AssetLoader : MonoBehaviour {
	
	private string sBundleURL;
	private string sAssetName;
	private int iVersion;
	private GameObject _LoadedObject;
	
	private double fProgress = 0.00;
	private bool bLoaded = false;
	
	//GUI
	private GUIStyle myStyle;
	
	private GameObject parentObjOfLoadedObj;
	
	private OnAssetLoadedCallbackFunction callerFunc;
	
	private bool bShouldInstantiate;
	
	private string sDisplayText;
	
	GUISkin HeaderSkin;
	Rect rHeaderRect;
	
	void Start () {
		
		HeaderSkin = Resources.Load("HeaderSkin") as GUISkin;
		rHeaderRect = new Rect(0, 0, Screen.width, 24);
	}
	
	void OnEnable() {
		if (myStyle == null) {
			myStyle = new GUIStyle();
		}
		myStyle.wordWrap = true;
		myStyle.normal.textColor = Color.white;
		myStyle.fontSize = 10;
		myStyle.fontStyle = FontStyle.Bold;
		myStyle.alignment = TextAnchor.MiddleCenter;
		
	}
	
	void OnDisable() {
		Debug.Log ("On Disabled.....................");	
	}
	
	void OnDestroy() {
		Debug.Log ("On Destroyed.....................");	
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// Only builds other than STANDALONE use ver, as the cache version. An empty asset name means
	/// the bundle's main asset is created. With shouldInstantiate false, nothing is created and the
	/// callback gets a null object.
	/// </summary>
	public void LoadAssetBundle(OnAssetLoadedCallbackFunction func, GameObject parentObj, string bundle, int ver, string asset="", bool shouldInstantiate = true, string displayText = "") {
		sBundleURL = bundle;
		iVersion = ver;
		sAssetName = asset;
		callerFunc = func;
		bShouldInstantiate = shouldInstantiate;
		sDisplayText = displayText;
		parentObjOfLoadedObj = parentObj;

		bLoaded = false;
		
		StartCoroutine(DownloadAndCache());
	}
	
	private IEnumerator DownloadAndCache() {
		
		WWW www;
		
		// LoadFromCacheOrDownload needs the cache ready, so the coroutine waits one frame at a
		// time until it is.
		if(AppModel.sBuildType != "STANDALONE") {
			while (!Caching.ready){
				yield return null;
			}
			
			www = WWW.LoadFromCacheOrDownload (sBundleURL, iVersion);
		}
		else {
			www = new WWW(sBundleURL);
		}
		
		while(!www.isDone) {
			// Converts progress from the 0..1 range to a percent with two decimals, so 0.4567
			// shows as 45.67.
			fProgress = System.Math.Round (www.progress*100f, 2);
			yield return null;
		}
		yield return www;
		
		// Set before the error check, so the loading label disappears even when the download
		// fails.
		fProgress = 100.00;
		
		// On error, the exception ends the coroutine, and the callback is never called.
		if (www.error != null) {
			www.Dispose ();
			throw new System.Exception ("WWW download had an error:" + www.error);
		}
		
		Debug.Log ("No Error");
		AssetBundle bundle = www.assetBundle;
		
		// When an object is created, the bundle is unloaded with false after the callback, which
		// keeps the created object alive. In the other branch the bundle stays loaded after this
		// method returns.
		if(bShouldInstantiate) {
			if(sAssetName == string.Empty) {
				_LoadedObject = Instantiate (bundle.mainAsset) as GameObject;
			}
			else {
				_LoadedObject = Instantiate (bundle.Load (sAssetName)) as GameObject;
			}
			callerFunc (_LoadedObject, parentObjOfLoadedObj, bundle);
			bundle.Unload (false);
		}
		else {
			callerFunc (null, parentObjOfLoadedObj, bundle);	
		}
		
		bLoaded = true;
		www.Dispose ();
		
	}
	
	void OnGUI() {
		GUI.skin = HeaderSkin;
		// fProgress starts at 0, so the label and the log line also appear before any load has
		// started, on every GUI event.
		if(fProgress < 100.00) {
			GUI.Label(new Rect((Screen.width - 150), 0, 150, 24), "Loading " + sDisplayText + ".." + fProgress.ToString () + "%", myStyle);
			Debug.Log ("Downloading......" + sDisplayText);
		}
	}
}
}
