/*
 * Downloads a JSON catalogue from the base URL, endpoint and JSON path stored in AppModel, then
 * parses it with LitJson into AppModel's static fields. It fills in three bundle URLs with their
 * version ids and adds Variant objects, each with alloys, colours, accessories and feature flags.
 * JSONReaderStart stores the callback and starts the coroutine. processData calls the callback
 * only after every variant has been added. When the download fails, the error is only stored and
 * logged, and the callback never runs. A value that cannot be converted makes a Convert call throw
 * partway through, and any variants added before it stay in AppModel.aVariants.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using components;
using model;

namespace utils.DataLoader {

public class JSONReader : MonoBehaviour {
	
	WWW www;
	bool bStartedDownloading = false;
	string err;
	private CallBackFunction CallerFunction;
	
	/// <summary>
	/// Call this once per load. The callback runs after AppModel has been filled.
	/// </summary>
	public void JSONReaderStart(CallBackFunction func) {
		CallerFunction = func;
		StartCoroutine (LoadJsonFile ());
	}
	
	void log (string str) {
			if (AppModel.bIsDebug) {
				Debug.Log (str);
			}
		}
	
	void processData (string jsonString) {
		Debug.Log ("String: " + jsonString);

		JsonData itemData = JsonMapper.ToObject (jsonString);
		
		if(itemData != null || jsonString != string.Empty) {
			// Only the main bundle URL includes sEndPoint; the accessory and interior URLs put
			// sBaseURL directly in front of the JSON value.
			AppModel.sBundleURL = AppModel.sBaseURL + AppModel.sEndPoint + itemData ["bundle"];
			// The ids are parsed as Int16, so they must fall between -32768 and 32767. A value
			// such as "40000" throws an OverflowException.
			AppModel.iBundleId = System.Convert.ToInt16 (itemData ["bundleid"].ToString ());
			
			AppModel.sAccessoryBundleURL = AppModel.sBaseURL + itemData ["accessorybundle"].ToString ();
			AppModel.iAccessoryBundleId = System.Convert.ToInt16 (itemData ["accessorybundleid"].ToString ());
					
			AppModel.sInteriorBundleURL = AppModel.sBaseURL + itemData ["interiorbundle"];
			AppModel.iInteriorBundleId = System.Convert.ToInt16 (itemData ["interiorbundleid"].ToString ());
		}
		else {
			return;
		}
		
		// Each variant is created from its "make" and "model", then filled field by field from the
		// same JSON object.
		for(int i=0; i<itemData ["variant"].Count; i++) {
			Variant vt = new Variant (itemData ["variant"] [i] ["make"].ToString (), itemData ["variant"] [i] ["model"].ToString ());
			vt.Name = itemData ["variant"] [i]["name"].ToString ();
			vt.Fuel = itemData ["variant"] [i]["fuel"].ToString ();
			vt.Engine = itemData ["variant"] [i]["engine"].ToString ();
			vt.Transmission = itemData ["variant"] [i]["transmission"].ToString ();
			// Prices are parsed as double and then narrowed to float.
			vt.Price = (float)System.Convert.ToDouble (itemData ["variant"] [i]["price"].ToString ());
			vt.Image = itemData ["variant"] [i]["image"].ToString ();
			// The JSON "drive" integer is cast straight to EWheelDrive, so it must match that
			// enum's numeric values.
			vt.Drive = (EWheelDrive)System.Convert.ToInt16 (itemData ["variant"] [i]["drive"].ToString ());
			
			//Alloys
			for(int j=0; j<itemData ["variant"] [i]["alloys"]["alloy"].Count; j++) {
				vt.AddVariantAlloy(itemData ["variant"] [i]["alloys"]["alloy"] [j]["name"].ToString (),
						   (float)System.Convert.ToDouble (itemData ["variant"] [i]["alloys"]["alloy"] [j]["price"].ToString ()),
						    itemData ["variant"] [i]["alloys"]["alloy"] [j]["image"].ToString ()
				           );
			}
			
			//Colors Checks
			if(itemData ["variant"] [i]["colors"]["bumper"].ToString () == "true") {
				vt.Bumper = true;
			} else {
				vt.Bumper = false;
			}
			if(itemData ["variant"] [i]["colors"]["sidemirror"].ToString () == "true") {
				vt.SideMirrors = true;
			} else {
				vt.SideMirrors = false;
			}
			if(itemData ["variant"] [i]["colors"]["doorhandles"].ToString () == "true") {
				vt.DoorHandles = true;
			} else {
				vt.DoorHandles = false;
			}
			
			//Wheel Types
			switch(itemData ["variant"] [i]["wheels"].ToString ()) {
			case "alloys":
				vt.WheelType = EWheels.eWheels_Alloys;
				break;
			case "wheepcap":
				vt.WheelType = EWheels.eWheels_WheelCap;
				break;
			}
			
			//Window Types
			switch(itemData ["variant"] [i]["windows"].ToString ()) {
			case "front":
				vt.Windows = ECarWindowType.eCarWindow_OnlyFrontAuto;
				break;
			case "auto":
				vt.Windows = ECarWindowType.eCarWindow_Auto;
				break;
			case "manual":
				vt.Windows = ECarWindowType.eCarWindow_Manual;
				break;
			}
			
			//Variant Colors
			for(int j=0; j<itemData ["variant"] [i]["colors"]["color"].Count; j++) {
				vt.AddVariantColor(itemData ["variant"] [i]["colors"]["color"] [j]["name"].ToString (),
						   (float)System.Convert.ToDouble (itemData ["variant"] [i]["colors"]["color"] [j]["price"].ToString ()),
						   itemData ["variant"] [i]["colors"]["color"] [j]["image"].ToString (),
						   System.Convert.ToInt16 (itemData ["variant"] [i]["colors"]["color"] [j]["r"].ToString ()),
						   System.Convert.ToInt16 (itemData ["variant"] [i]["colors"]["color"] [j]["g"].ToString ()),
						   System.Convert.ToInt16 (itemData ["variant"] [i]["colors"]["color"] [j]["b"].ToString ())
				           );
			}
			
			//Accessories
			for(int j=0; j<itemData ["variant"] [i]["accessories"]["accessory"].Count; j++) {
				
				string sName = itemData ["variant"] [i]["accessories"]["accessory"] [j]["name"].ToString();
				string sNameInModel = itemData ["variant"] [i]["accessories"]["accessory"] [j]["nameinmodel"].ToString ();
				
				string sType = itemData ["variant"] [i]["accessories"]["accessory"] [j]["type"].ToString();
				string sCategory = itemData ["variant"] [i]["accessories"]["accessory"] [j]["category"].ToString();
				string sImage = itemData ["variant"] [i]["accessories"]["accessory"] [j]["image"].ToString ();
						
				float fPrice = (float)System.Convert.ToDouble (itemData ["variant"] [i]["accessories"]["accessory"] [j]["price"].ToString ());
				
				vt.AddVariantAccessory(sName,
						   fPrice,
						   sImage,
						   sType,
						   sCategory,					       
						   sNameInModel
				           );
			}				
			
			// The list is never cleared here, so only the first variant ever added becomes
			// current. A second load appends more variants and keeps the earlier current one.
			if(AppModel.aVariants.Count == 0) {
				AppModel.pCurrentVariant = vt;
			}
			AppModel.aVariants.Add(vt);
		}
		CallerFunction ();
	}
	
	private IEnumerator LoadJsonFile() {
		
		string url = AppModel.sBaseURL + AppModel.sEndPoint + AppModel.sJsonURL;	
		www = new WWW(url);
				
		// Yielding the WWW object pauses the coroutine until the request finishes.
		yield return www;
		
		if(www.error == null) {
			processData(www.text);
		}
		else {
			err = www.error;
			log ("Error :: " + www.error);
		}
	}
	
		public void OnGUI()
		{
		}
	}
}
