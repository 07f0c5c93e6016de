/*
 * Subscribes to EventManager.onPoweredUp while enabled and logs each flag it gets. Unsubscribing
 * on disable stops calls to inactive listeners.
 */
using UnityEngine;

namespace utils.events {
public class EventListener : MonoBehaviour {
		
		void Start ()
		{
				
		}
		
		// Update is called once per frame
		void Update ()
		{
		
		}
		
		void OnEnable ()
		{
				EventManager.onPoweredUp += PoweredUp;
		}
		
		void OnDisable ()
		{
				EventManager.onPoweredUp -= PoweredUp;
		}
		
		void PoweredUp (bool flag)
		{
				Debug.Log ("XXXX" + flag);
		}
}
}
