/*
 * Gates the exterior view's input scripts: Awake fetches the CarRotation and OpenCloseScript on
 * this same object and disables them, and OnEnable turns both back on.
 */
using UnityEngine;
using model;
using utils.Rotation;
using utils.OpenClose;

namespace utils.CarCamera
{
	public class ExteriorCamera : MonoBehaviour 
	{
		private float progress;
		private bool bDownloadStarted;
		
		CarRotation 		_CarRotation;
		OpenCloseScript  	_OpenCloseScript;
		
		// Use this for initialization
		void Start () 
		{
		}
		
		void Awake()
		{
			
			// Awake runs before OnEnable, so both references exist when OnEnable uses them;
			// OnDisable is empty and leaves both scripts running.
			_CarRotation = gameObject.GetComponent(typeof(CarRotation)) as CarRotation;
			_CarRotation.enabled = false;
			
			_OpenCloseScript = gameObject.GetComponent(typeof(OpenCloseScript)) as OpenCloseScript;
			_OpenCloseScript.enabled = false;
		}
		
		void OnEnable()
		{
			_CarRotation.enabled = true;
			_OpenCloseScript.enabled = true;
		}
		
		void OnDisable()
		{
		}
		
		// Update is called once per frame
		void Update () 
		{	
	
		}
		
		void log(string str)
		{
			Debug.Log(str);
		}
	}
}
