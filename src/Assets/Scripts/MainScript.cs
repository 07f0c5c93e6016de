/*
 * Drives a car configurator scene. Start attaches a JSONReader and waits for its callback.
 * JsonLoadedAndParsed then finds the car already in the scene and hands it to OnLoadComplete,
 * which parents it, adds the UI, applies the current variant and switches to exterior cameras and
 * lights. Loading continues as a chain: the interior bundle is requested next, and its callback
 * requests the accessory bundle, each storing its AssetBundle and a loaded flag in AppModel. The
 * public selection handlers update AppModel.pCurrentVariant and keep AppModel.fNetPrice in step as
 * accessories are spawned or destroyed, while ToggleView swaps cameras, lights and background
 * shade by AppModel.eView.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using utils.DataLoader;
using utils.OpenClose;
using model;
using components;

/* MAIN SCRIPT
 * 
 * Handles the overall structure of the app, manages loading the JSON file,
 * creating model objects, instantiating the car and changes / colour manipluation.
*/
public class MainScript : MonoBehaviour
{
	JSONReader _JsonReader;
	/// <summary>
	/// Parent for the car and the interior; it stays null until JsonLoadedAndParsed finds it.
	/// </summary>
	GameObject pTarget;

	GameObject pCar;
	GameObject pInterior;

	/// <summary>
	/// Created in OnLoadComplete and reused by OnInteriorLoaded to request the accessory bundle.
	/// </summary>
	AssetLoader	_AssetLoader;
	
	Main_UI _UI;
	
	GameObject pStartCamera;
	GameObject pExteriorCamera;
	GameObject pInteriorCamera;

	OpenCloseScript _OpenCloseScript;
	
	GUIStyle fpsTextStyle;
	
	GameObject interior_lights;
	GameObject exterior_lights;
	GameObject Evnmt_Merc;

	VariantChanges _VariantChangesScript;

	void Start()
	{		
		//load json
		_JsonReader = gameObject.AddComponent<JSONReader> ();
		// The callback relies on the cameras, lights and _OpenCloseScript assigned below, so it
		// must not run before Start has finished.
		_JsonReader.JSONReaderStart (JsonLoadedAndParsed);
		
		//openclose script
		_OpenCloseScript = gameObject.GetComponent<OpenCloseScript> ();
		//variant changes script
		_VariantChangesScript = gameObject.AddComponent<VariantChanges> ();
		
		//text object for rendering fps
		fpsTextStyle = new GUIStyle ();
		fpsTextStyle.alignment = TextAnchor.MiddleLeft;
		fpsTextStyle.normal.textColor = Color.black;
		
		//retrieve cameras
		pStartCamera = GameObject.Find ("StartCameraHolder");
		// GameObject.Find returns only active objects, so these holders and lights must be active
		// when Start runs; the references are cached because they are deactivated just below and
		// could not be found by name again.
		pExteriorCamera = GameObject.Find ("ExteriorCameraHolder");
		pInteriorCamera = GameObject.Find ("InteriorCameraHolder");
		
		//retrieve lights
		interior_lights = GameObject.Find ("Lights_Interior");
		exterior_lights = GameObject.Find ("Exterior_Light");

		// cameras off
		pExteriorCamera.SetActive (false);
		pInteriorCamera.SetActive (false);
		pStartCamera.SetActive (true);
		
		// lights off
		interior_lights.SetActive (false);
		exterior_lights.SetActive (false);
/*--(light intensity problems on exterior)--*/
		RenderSettings.ambientLight = new UnityEngine.Color (0.2f, 0.2f, 0.2f);
	}

	/// <summary>
	/// Removes the reader, finds the target and the car model by name, and passes a null bundle
	/// because the car is already part of the scene.
	/// </summary>
	void JsonLoadedAndParsed()
	{			
		//destroy the reader itself
		GameObject.Destroy (_JsonReader);

		pTarget = GameObject.Find ("TargetObject");

		//model subposed loaded
		GameObject model = GameObject.Find ("Octavia_AllVariants_Final");
		OnLoadComplete (model, pTarget, null);
	}

	public VariantChanges GetVariantChangeScript()
	{
	    return _VariantChangesScript;
	}

	void OnLoadComplete(GameObject instancedCar, GameObject parentObj, AssetBundle bundle)
	{
		pCar = instancedCar;
		// Parenting under the target means later rotations of pTarget turn the car with it.
		pCar.transform.parent = parentObj.transform;
				
		// start calling functions from UI
		_UI = gameObject.AddComponent<Main_UI> ();
		// Called again in OnInteriorLoaded once the interior parts exist.
		_OpenCloseScript.UpdateHashTable ();

		// Resets fNetPrice to variant plus colour price before LoadAccessory adds accessory
		// prices; AppModel.pCurrentVariant must already be set by the JSON load.
		OnVariantSelected (AppModel.pCurrentVariant);


		//empty variant case previously... now should never happen
		AppModel.asset_Exterior = bundle;
		
				
		//set enviroment colour
		Evnmt_Merc = GameObject.Find ("Evnmt_Merc");
		// Same shade that ToggleView restores for the exterior view; the interior uses a darker
		// 0.43.
		Evnmt_Merc.renderer.material.SetColor ("_Color", new Color (0.58f, 0.58f, 0.58f));

		// set camera settings
		pInteriorCamera.SetActive (false);
		pStartCamera.SetActive (false);
		pExteriorCamera.SetActive (true);
		
		// set light settings
		interior_lights.SetActive (false);
		exterior_lights.SetActive (true);

		RenderSettings.ambientLight = new UnityEngine.Color (0.2f, 0.2f, 0.2f);

		//Account for the devation for accessories in the interior
		pTarget.transform.rotation = Quaternion.Euler(new Vector3 (0, 23, 0));
				
		// 352 degrees around X is a tilt of minus 8 degrees.
		pExteriorCamera.transform.rotation = Quaternion.Euler(new Vector3 (352, 0, 0));		
		
		// initial values
		LoadColor ();
		_VariantChangesScript.UpdateChanges ();
		
		//load bundles loaded for optimisation
		AppModel.bExteriorLoaded = true;
		AppModel.bEnvironmentLoaded = true;

		_AssetLoader = gameObject.AddComponent<AssetLoader> ();
		// The interior is instantiated under pTarget and handed to OnInteriorLoaded, which then
		// starts the accessory load.
		_AssetLoader.LoadAssetBundle (OnInteriorLoaded, pTarget, AppModel.sInteriorBundleURL, AppModel.iInteriorBundleId, string.Empty, true, "Interior");
	}
	
	void OnInteriorLoaded(GameObject instancedObject, GameObject parentObj, AssetBundle bundle)
	{
		AppModel.asset_Interior = bundle;

		pInterior = instancedObject;

		//hack to stop messing up rotation
		Quaternion tempQuat = parentObj.transform.rotation;

		// Setting transform.parent keeps the child's world rotation. Zeroing the parent first
		// makes the interior's rotation relative to an unrotated target. Restoring the parent's 23
		// degree turn afterwards carries the interior round with it.
		parentObj.transform.rotation = Quaternion.Euler (0,0,0);
		pInterior.transform.parent = parentObj.transform;
		
		//set parent back to Main camera origin
		parentObj.transform.rotation = tempQuat;

		// The parent is null here; only the bundle is kept, and accessories are instantiated from
		// it later in IntantiateAccessory.
		_AssetLoader.LoadAssetBundle (OnAccessoryLoaded, 
		                              null, 
		                              AppModel.sAccessoryBundleURL,
		                              AppModel.iAccessoryBundleId, 
		                              string.Empty,
		                              false,
		                              "Accessories");

		//update hashmap of opneable parts
		_OpenCloseScript.UpdateHashTable ();

		//load bundles loaded for optimisation
		AppModel.bInteriorLoaded = true;
	}

	/// <summary>
	/// Only the bundle is stored; the instanced object is not used.
	/// </summary>
	void OnAccessoryLoaded(GameObject instancedCar, GameObject parentObj, AssetBundle bundle)
	{
		AppModel.asset_Accessories = bundle;

		//load bundles loaded for optimisation
		AppModel.bAccessoriesLoaded = true;
	}

	void Update()
	{		
		//escape key quits the app
		if (Input.GetKey(KeyCode.Escape)) {
			// Application.Quit has no effect inside the Unity editor.
			Application.Quit();	
		}
	}

	protected void OnGUI()
	{
	}

	//Re-assurance function for initializing access to the open close script
    public OpenCloseScript GetOpenCloseScriptRef()
	{
	    return _OpenCloseScript;
	}
	
	public void ToggleView()
	{
		// Any other view value leaves the scene unchanged.
		switch(AppModel.eView)
		{
		case ECurrentView.eCurrentView_Exterior:
			OnExterior();
			//change background color
			Evnmt_Merc.renderer.material.SetColor ("_Color", new Color (0.58f, 0.58f, 0.58f));
			break;			
		case ECurrentView.eCurrentView_Interior:
			OnInterior();
			//change background color
			Evnmt_Merc.renderer.material.SetColor ("_Color", new Color (0.43f, 0.43f, 0.43f));
			break;
		}			
	}
	
	void OnExterior() 
	{
		// Clears the 23 degree turn applied in OnLoadComplete.
		pTarget.transform.rotation = Quaternion.Euler(new Vector3 (0, 0, 0));

		pInteriorCamera.SetActive (false);
		pStartCamera.SetActive (false);
		pExteriorCamera.SetActive (true);
		
		interior_lights.SetActive (false);
		exterior_lights.SetActive (true);

		GameObject.Find ("ExteriorCamera").GetComponent<CarRotation_New>().ResetCamera();
/*--(light intensity problems on exterior)--*/
		RenderSettings.ambientLight = new UnityEngine.Color (0.2f, 0.2f, 0.2f);
		
		_VariantChangesScript.SetParkingIndicators (false);

		LoadColor ();
	}
	
	void OnInterior()
	{
		//0, 0, 0	
		pTarget.transform.rotation = Quaternion.Euler(new Vector3 (0, 0, 0));

		// Interior ambient is much brighter (0.82 against 0.2 outside).
		pStartCamera.SetActive (false);
		pExteriorCamera.SetActive (false);
		exterior_lights.SetActive (false);
		
		pInteriorCamera.SetActive (true);
		interior_lights.SetActive (true);
		
		RenderSettings.ambientLight = new UnityEngine.Color (0.82f, 0.82f, 0.82f);
	}
		
	
	/**
     * UPDATE VISUALIZATION
     * 
     * Accepts class instances from the model, 
     * populated with the selections from the UI
     */
	public void OnVariantSelected(Variant pVariant)
	{
		// Example: variant 20000 plus colour 500 gives 20500; accessory prices are added later in
		// LoadAccessory through LoadVariant.
		AppModel.fNetPrice = pVariant.Price + pVariant.CurrentColor.Price;
		AppModel.pCurrentVariant = pVariant;
		LoadVariant ();
	}
	
	public void OnAlloySelected(VariantAlloy pAlloy)
	{
		AppModel.pCurrentVariant.CurrentAlloy = pAlloy;
		LoadAlloy ();
	}
	
	public void OnAccessorySelected(VariantAccessory pAccessory, bool flag)
	{
		// Accessories are matched by Name, so every entry with the same name is toggled.
		List<VariantAccessory> accessories = AppModel.pCurrentVariant.GetSupportedAccessories ();
							
		for(int i = 0, count = accessories.Count; i < count; i ++)
		{
			if(accessories[i].Name == pAccessory.Name)
			{
				accessories[i].Equipped = flag;
				
				if(flag)
				{
					// The price is added inside the coroutine once the asset has loaded.
					StartCoroutine(IntantiateAccessory(pAccessory));
				}
				else
				{
					StartCoroutine(RemoveAccessory(pAccessory));

					// Removing a wheel accessory brings back the stock wheels that match the
					// variant's WheelType.
					if(pAccessory.Category == "Wheels")
					{
						ShowOriginalWheels ();
					}
				}
			}
		}
	}
	
	public void OnColorSelected(VariantColor pColor)
	{
		// Swaps only the colour part of the price: 20500 - 500 + 800 = 20800.
		AppModel.fNetPrice = AppModel.fNetPrice - AppModel.pCurrentVariant.CurrentColor.Price + pColor.Price;
		AppModel.pCurrentVariant.CurrentColor = pColor;
		LoadColor ();
	}

	public void LoadAlloy()
	{

	}

	public void LoadColor()
	{
		//Color of the paint applied
		float r = (AppModel.pCurrentVariant.CurrentColor.RValue/255f);
		float g = (AppModel.pCurrentVariant.CurrentColor.GValue/255f);
		float b = (AppModel.pCurrentVariant.CurrentColor.BValue/255f);
		Color col = new Color (r, g, b, 1);	

		//Create Backdoor color (purpose is to match the car body all the time)
		GameObject bDoor = GameObject.Find ("backDoor_L2");
		
		// Only backDoor_L2 is painted; because sharedMaterial is changed, every renderer using
		// that material changes too.
		if(bDoor != null)
		{
			bDoor.renderer.sharedMaterial.SetFloat("_Shininess", 5.8f);
			bDoor.renderer.sharedMaterial.SetFloat("_Gloss", 1.02f);

			bDoor.renderer.sharedMaterial.SetColor ("_Color", col);
			bDoor.renderer.sharedMaterial.SetColor ("_SpecColor", new Color(0.48f,0.48f,0.48f,1));

			//Custom Colour overriders
			if(AppModel.pCurrentVariant.CurrentColor.Name == "Candy White")
			{				
				// Overrides the default specular and gloss values set above for this one named
				// colour.
				bDoor.renderer.sharedMaterial.SetColor ("_SpecColor", new Color(1,1,1,1));
				bDoor.renderer.sharedMaterial.SetFloat("_Shininess", 0.466f);
				bDoor.renderer.sharedMaterial.SetFloat("_Gloss", 0.875f);
			}
		}
	}
	
	public void LoadAccessory()
	{
		List<VariantAccessory> accessories = AppModel.pCurrentVariant.GetSupportedAccessories ();
		
		for(int i = 0; i < accessories.Count; i ++)
		{
			//one already there is in the scene but not yet in the new variant's price
			if(GameObject.Find(accessories[i].Name))
			{
				AppModel.fNetPrice += accessories[i].Price;
			}

			if(accessories[i].Equipped)
			{
				StartCoroutine(IntantiateAccessory(accessories[i]));
			}
			else
			{
				// RemoveAccessory subtracts the price only if the object is found.
				StartCoroutine(RemoveAccessory(accessories[i]));
			}
		}
	}

	/// <summary>
	/// Skips accessories already in the scene. For wheels it hides the stock wheels and removes the
	/// first other equipped wheel, so only one wheel accessory is fitted. It then loads the asset
	/// asynchronously, adds its price and names the instance after the accessory.
	/// </summary>
	IEnumerator IntantiateAccessory(VariantAccessory accessory)
	{
		//If its already there... return and do nothing
		if(GameObject.Find(accessory.Name))
		{
			yield break;
		}

		if(accessory.Category == "Wheels")
		{
			HideOriginalWheels ();
			List<VariantAccessory> accessories = AppModel.pCurrentVariant.GetSupportedAccessories ();
			
			for(int i = 0; i < accessories.Count; i ++)
			{
				if(accessories[i].Category == "Wheels" && accessories[i].Equipped && accessories[i].Name != accessory.Name)
				{
					accessories[i].Equipped = false;
					StartCoroutine(RemoveAccessory(accessories[i]));
					break;	
				}
			}
		}

		//spawn accessory
		GameObject access = null;
		GameObject parent = GameObject.Find (accessory.GameObjectName);
				
		//Retrieve and instantiate each asset bundle
		AssetBundleRequest loadedObj = AppModel.asset_Accessories.LoadAsync (accessory.Name,typeof(GameObject));
		// Requires AppModel.asset_Accessories, which is set only after OnAccessoryLoaded has run.
		yield return loadedObj;

		if(loadedObj != null)
		{
			access = (GameObject) Instantiate(loadedObj.asset);
		}
		
		// The price is added even when nothing could be instantiated.
		AppModel.fNetPrice += accessory.Price;
		
		if(access != null && parent != null)
		{
			//this is not changing pParent rotation!
			access.transform.parent = parent.transform;
			// The name must equal accessory.Name so that the duplicate check and RemoveAccessory
			// can find it.
			access.name = accessory.Name;
		}
		else if(access != null)
		{
			access.name = accessory.Name;
		}
	}

	IEnumerator RemoveAccessory(VariantAccessory accessory)
	{
		// If nothing is found, the price stays unchanged.
		GameObject access = GameObject.Find(accessory.Name);
		
		if(access != null)
		{
			Destroy(access);
			AppModel.fNetPrice -= accessory.Price;
			yield return null;
		}	

		yield break;
	}

	public void LoadVariant()
	{	
		// Order matters: accessories are re-priced after OnVariantSelected resets fNetPrice, and
		// the paint is applied last.
		_VariantChangesScript.UpdateChanges ();
		
		LoadAccessory();
		
		LoadColor ();
	}

	void HideOriginalWheels()
	{
		// Each part is hidden only if it is found by name and has a renderer.
		if(	GameObject.Find ("Alloys") != null &&
		   GameObject.Find ("Alloys").renderer != null)
		{
			GameObject.Find ("Alloys").renderer.enabled = false;
		}
		
		if(GameObject.Find ("WheelCaps") != null &&
		   GameObject.Find ("WheelCaps").renderer != null)
		{
			GameObject.Find ("WheelCaps").renderer.enabled = false;	
		}
	}

	void ShowOriginalWheels()
	{
		// Any other wheel type leaves both parts as they are.
		if(	AppModel.pCurrentVariant.WheelType == EWheels.eWheels_Alloys)
		{
			if(	GameObject.Find ("Alloys") != null &&
				GameObject.Find ("Alloys").renderer != null)
			{
				GameObject.Find ("Alloys").renderer.enabled = true;
			}
			
			if(GameObject.Find ("WheelCaps") != null &&
				GameObject.Find ("WheelCaps").renderer != null)
			{
				GameObject.Find ("WheelCaps").renderer.enabled = false;	
			}
		}
		else if(	AppModel.pCurrentVariant.WheelType == EWheels.eWheels_WheelCap)
		{
			if(	GameObject.Find ("Alloys") != null &&
				GameObject.Find ("Alloys").renderer != null)
			{
				GameObject.Find ("Alloys").renderer.enabled = false;
			}
			
			if(GameObject.Find ("WheelCaps") != null &&
				GameObject.Find ("WheelCaps").renderer != null)
			{
				GameObject.Find ("WheelCaps").renderer.enabled = true;	
			}
		}
	}
}
