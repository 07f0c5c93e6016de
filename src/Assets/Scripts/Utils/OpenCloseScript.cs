/*
 * Lets the user tap tagged car parts to play their animation forward or backward. Awake gathers
 * every active object tagged sObjectTag into a dictionary keyed by name. Each entry is wrapped in
 * an OpenCloseObject that starts closed and records which way it was last played. Update skips
 * input for one frame after a GUI click, using flags in AppModel. Otherwise CaptureInput raycasts
 * when a touch begins and when it ends, and treats it as a tap only if both hit the same entry
 * within one second. Paired lights and washers toggle together, and the headlights also switch the
 * tail-lamp texture on the VariantChanges script taken from MainScript.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = System.Object;
using IEnumerator = System.Collections.IEnumerator;
using System;
using utils.DataLoader;
using model;

namespace utils.OpenClose {
	
	public class OpenCloseObject {
		private string sName;
		private GameObject pObject;
		/// <summary>
		/// Records the direction last requested, not whether the animation has finished.
		/// </summary>
		private EOpenCloseState eCurrentState;
		
		public OpenCloseObject(string sValue, GameObject obj) {
			sName = sValue;
			pObject = obj;
			eCurrentState = EOpenCloseState.eOpenCloseState_Close;
		}
		
		public EOpenCloseState State {
			get {
				return eCurrentState;
			}
			set{ 
				eCurrentState = value;
			}
		}
		
		public string GetName() {
			return sName;
		}
		
		public GameObject GetObject() {
			return pObject;
		}
	}

	public class OpenCloseScript : MonoBehaviour {
		
		public string sAnimName;
		public string sObjectTag;
		
		private Vector3 vPosition;

		private bool bTouched;
		
		private Dictionary<string, OpenCloseObject> hashOpenCloseObjects;
		
		private string sTargetedComponent;
		
		/// <summary>
		/// Time.time at touch start, compared at touch end to tell a tap from a hold.
		/// </summary>
		private float clickTime = 0;
		private const float MAX_TIME_TO_CONSIDER_A_CLICK = 1.0f;
		
		private OnObjectClicked _UICallbackForExterior;
		private bool bRecursiveCall;
		
		private VariantChanges _VariantChangesScript;
		
		void Start () {
			log ("On Start OpenCloseScipt");
			_VariantChangesScript = gameObject.GetComponent<MainScript>().GetVariantChangeScript();
			
		}
		
		void OnEnable () {
			
			log ("On Enable OpenCloseScipt");		
			UpdateHashTable();
		}		
		
		void Awake () {
			
			log ("On Awake OpenCloseScipt");
			
			hashOpenCloseObjects = new Dictionary<string, OpenCloseObject>();
						
			GameObject[] pOpenCloseObjects = GameObject.FindGameObjectsWithTag(sObjectTag);
			for(int i=0; i<pOpenCloseObjects.Length; i++) {
				// Names must be unique among the tagged objects, because Dictionary.Add throws on
				// a duplicate key.
				hashOpenCloseObjects.Add(pOpenCloseObjects[i].name, new OpenCloseObject(pOpenCloseObjects[i].name, pOpenCloseObjects[i]));
			}			
		}
		
		/// <summary>
		/// Awake runs before OnEnable, so this only rescans when Awake found no tagged objects.
		/// Once filled, the table is never refreshed.
		/// </summary>
		public void UpdateHashTable() {
			if(hashOpenCloseObjects.Count == 0) {
				GameObject[] pOpenCloseObjects = GameObject.FindGameObjectsWithTag(sObjectTag);
				for(int i=0; i<pOpenCloseObjects.Length; i++) {
					hashOpenCloseObjects.Add(pOpenCloseObjects[i].name, new OpenCloseObject(pOpenCloseObjects[i].name, pOpenCloseObjects[i]));
				}
			}
		}
		
		public Dictionary<string, OpenCloseObject> GetOpenCloseObjects() {
			return hashOpenCloseObjects;
		}
		
		void Update () {
			
			new WaitForEndOfFrame();
			
			// The GUI click is handled here: the flag is reset, and other scripts are told to stop
			// for this frame only.
			if(AppModel.bGUI_Clicked) {
				AppModel.bGUI_Clicked = false;
				AppModel.bShouldStopOtherScripts = true;
				return;
			}
			
			AppModel.bShouldStopOtherScripts = false;
			
			CaptureInput();
		}
		
		private void CaptureInput() {
			
			if(Input.touchCount > 0) {
				OpenCloseObject pOpenCloseObject;
				if(Input.GetTouch(0).phase == TouchPhase.Began) {
					clickTime = Time.time;
					sTargetedComponent = GetObjectAtPosition(Input.mousePosition, out pOpenCloseObject);
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Ended) {
					// A tap needs a non-empty target at touch start, the same name under the touch
					// at the end, and less than one second between the two.
					if(sTargetedComponent != string.Empty && sTargetedComponent == GetObjectAtPosition(Input.mousePosition, out pOpenCloseObject) && (Time.time - clickTime) < MAX_TIME_TO_CONSIDER_A_CLICK) {
						if(pOpenCloseObject != null) {
							if(_UICallbackForExterior != null) {
								_UICallbackForExterior(-1, pOpenCloseObject);
							}

							// Tapping either fog light toggles both; a light missing from the
							// table is skipped.
							if(pOpenCloseObject.GetName() == "FOG_Light_L" || pOpenCloseObject.GetName() == "FOG_Light_R" ) {
								OpenCloseObject obj;
								if(hashOpenCloseObjects.TryGetValue("FOG_Light_R", out obj)) {
									ToggleState(obj);
								}
								if(hashOpenCloseObjects.TryGetValue("FOG_Light_L", out obj)) {
									ToggleState(obj);
								}
							}
							else if(pOpenCloseObject.GetName() == "HeadLight_L" || pOpenCloseObject.GetName() == "HeadLight_R") {
								OpenCloseObject obj;
								if(hashOpenCloseObjects.TryGetValue("HeadLight_R", out obj)) {
									ToggleState(obj);
								}
								if(hashOpenCloseObjects.TryGetValue("HeadLight_L", out obj)) {
									ToggleState(obj);
								}
								
								// After the second TryGetValue, obj holds HeadLight_L, or null if
								// it is absent. The tail-lamp texture therefore follows the left
								// headlight, and turns off when that entry is missing.
								if(obj != null && obj.State == EOpenCloseState.eOpenCloseState_Open) {
									_VariantChangesScript.ChangeTailLampTex(true);
								} else {
									_VariantChangesScript.ChangeTailLampTex(false);
								}
								
							}
							else if(pOpenCloseObject.GetName() == "HeadLampWasher_L" || pOpenCloseObject.GetName() == "HeadLampWasher_R") {
								OpenCloseObject obj;
								if(hashOpenCloseObjects.TryGetValue("HeadLampWasher_R", out obj)) {
									ToggleState(obj);
								}
								if(hashOpenCloseObjects.TryGetValue("HeadLampWasher_L", out obj)) {
									ToggleState(obj);
								}
							}
							else {
								ToggleState(pOpenCloseObject);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the name and entry only when the hit object carries sObjectTag and is in the
		/// table. Otherwise it returns an empty string and null.
		/// </summary>
		private string GetObjectAtPosition(Vector3 pos, out OpenCloseObject openCloseObject) {
			Ray ray = Camera.main.ScreenPointToRay(pos);	
			RaycastHit rayHit;	
			
			if( Physics.Raycast(ray, out rayHit)) {
				if( rayHit.collider.gameObject.tag == sObjectTag) {
					OpenCloseObject pOpenCloseObject = null;
					if(hashOpenCloseObjects.TryGetValue(rayHit.collider.gameObject.name, out pOpenCloseObject)) {
						openCloseObject = pOpenCloseObject;
						return pOpenCloseObject.GetName();
					}
				}
			}
			openCloseObject = null;
			return string.Empty;
		}
		
		public void ToggleState(OpenCloseObject pOpenCloseObject) {
			
			if(pOpenCloseObject == null) {
				return;
			}
			
		 	GameObject obj = pOpenCloseObject.GetObject();
			// Closing plays the clip backward at -0.5, or -0.25 for the two named slow parts. When
			// the animation is idle it starts from the clip's end. When it is mid-play it reverses
			// from the current time. The state flips even if there is no clip named sAnimName.
			if(pOpenCloseObject.State == EOpenCloseState.eOpenCloseState_Open) {	//need to close
				if(obj.animation[sAnimName] != null) {
					obj.animation[sAnimName].speed = -0.5f;
					if(obj.name == "SunRoof_Ambition" || obj.name == "VisorNetCntrl") {
						obj.animation[sAnimName].speed = -0.25f;
					}
					if(!obj.animation.isPlaying) {
						obj.animation[sAnimName].time = obj.animation[sAnimName].length;
					}
					obj.animation.Play(sAnimName);
				}
				pOpenCloseObject.State = EOpenCloseState.eOpenCloseState_Close;
			}
			else {									//need to open
				// Opening mirrors the closing case with positive speeds, starting from time 0 when
				// idle.
				if(obj.animation[sAnimName] != null) {
					obj.animation[sAnimName].speed = 0.5f;
					if(obj.name == "SunRoof_Ambition" || obj.name == "VisorNetCntrl") {
						obj.animation[sAnimName].speed = 0.25f;
					}
					if(!obj.animation.isPlaying) {
						obj.animation[sAnimName].time = 0;
					}
					obj.animation.Play(sAnimName);
				}
				pOpenCloseObject.State = EOpenCloseState.eOpenCloseState_Open;
			}
		}
		
		/// <summary>
		/// Only one callback is kept; registering another replaces it.
		/// </summary>
		public void RegisterUICallbackForExterior(OnObjectClicked func) {
			_UICallbackForExterior = func;
		}
		
		public void DeRegisterCallbacks() {
			_UICallbackForExterior = null;
		}
		
		void log (string str) {
			if (AppModel.bIsDebug) {
				Debug.Log (str);
			}
		}
	}
}
