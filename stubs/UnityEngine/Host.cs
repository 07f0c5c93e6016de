// The stand-in engine's own class (not Unity API): the host and the tests register scene builders, load a scene,
// set the next frame's input, run frames and read what OnGUI drew.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		static Dictionary<string, Action> aScenes = new Dictionary<string, Action>();
		internal static List<GameObject> aObjects = new List<GameObject>();
		internal static List<MonoBehaviour> aBehaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> aCoroutines = new List<Coroutine>();
		internal static List<WWW> aLoading = new List<WWW>();
		internal static List<Object> aToDestroy = new List<Object>();
		internal static List<DrawCall> aDrawn = new List<DrawCall>();
		internal static List<Exception> aExceptions = new List<Exception>();
		internal static bool bBuilding;
		internal static bool bQuit;
		internal static AsyncOperation pPendingLoad;
		internal static string sPendingScene;

		/// What OnGUI drew in the last frame.
		public static List<DrawCall> Drawn
		{
			get { return aDrawn; }
		}

		/// Every exception printed so far.
		public static List<Exception> Exceptions
		{
			get { return aExceptions; }
		}

		public static bool QuitRequested
		{
			get { return bQuit; }
		}

		public static void AddScene(string name, Action builder)
		{
			aScenes[name] = builder;
		}

		/// Unloads the current scene and builds the named one; Awake and OnEnable run once it is built.
		public static void LoadScene(string name)
		{
			foreach (GameObject o in aObjects.ToArray())
			{
				if (o.transform.parent == null)
				{
					DestroyNow(o);
				}
			}
			aObjects.Clear();
			aBehaviours.Clear();
			aCoroutines.Clear();
			aToDestroy.Clear();
			bQuit = false;
			bBuilding = true;
			try
			{
				aScenes[name]();
			}
			finally
			{
				bBuilding = false;
			}
			foreach (MonoBehaviour b in aBehaviours.ToArray())
			{
				if (b.gameObject.activeInHierarchy)
				{
					b.WakeUp();
				}
			}
		}

		/// Sets the touches of the next frame, in screen pixels from the bottom-left as Unity has them; the mouse follows the first.
		public static void SetTouches(params Touch[] touches)
		{
			Input.aTouches = touches;
			if (touches.Length > 0)
			{
				Input.vMouse = touches[0].position;
				Input.aButtonsDown[0] = touches[0].phase == TouchPhase.Began;
			}
		}

		public static void PressMouseButton(int button, Vector2 position)
		{
			Input.vMouse = position;
			Input.aButtonsDown[button] = true;
		}

		public static void PressKey(KeyCode key)
		{
			Input.aKeys.Add(key);
		}

		public static void Scroll(float delta)
		{
			Input.fScroll = delta;
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !bQuit; i++)
			{
				RunFrame();
			}
		}

		public static void RunFrame()
		{
			if (pPendingLoad != null)
			{
				AsyncOperation pLoad = pPendingLoad;
				pPendingLoad = null;
				LoadScene(sPendingScene);
				pLoad.progress = 1;
				pLoad.isDone = true;
			}
			// Every pending WWW finishes at the start of the next frame, whatever its size;
			// Unity's takes as long as the transfer.
			foreach (WWW w in aLoading.ToArray())
			{
				w.Finish();
				aLoading.Remove(w);
			}
			for (int i = 0; i < aBehaviours.Count; i++)
			{
				if (aBehaviours[i].IsRunning())
				{
					aBehaviours[i].EnsureStarted();
				}
			}
			// FixedUpdate goes out exactly once per frame here, before the rigidbody step; Unity
			// runs it on its fixed timestep, zero or more times per frame.
			SendAll("FixedUpdate");
			foreach (GameObject o in aObjects.ToArray())
			{
				if (o.rigidbody != null && o.activeInHierarchy)
				{
					o.rigidbody.Step(Time.deltaTime);
				}
			}
			SendAll("Update");
			foreach (GameObject o in aObjects)
			{
				Animation a = o.animation;
				if (a != null && a.enabled && o.activeInHierarchy)
				{
					a.aStates.FindAll(s => s.bPlaying).ForEach(s => s.Advance(Time.deltaTime));
				}
			}
			foreach (Coroutine c in aCoroutines.ToArray())
			{
				if (c.pOwner.bDestroyed)
				{
					c.bDone = true;
				}
				else if (!c.bDone && !c.IsWaiting())
				{
					c.Step();
				}
			}
			aCoroutines.RemoveAll(c => c.bDone);
			aDrawn.Clear();
			// OnGUI is called once per frame with one event: MouseDown for the lowest of buttons 0
			// and 1 pressed this frame, else Repaint; button 2 never yields an event. Unity calls
			// OnGUI several times per frame, for Layout, Repaint and each input event.
			Event.current = new Event();
			for (int b = 0; b < 2; b++)
			{
				if (Input.aButtonsDown[b])
				{
					Event.current.type = EventType.MouseDown;
					Event.current.button = b;
					Event.current.mousePosition = new Vector2(Input.vMouse.x, Screen.height - Input.vMouse.y);
					break;
				}
			}
			SendAll("OnGUI");
			while (aToDestroy.Count > 0)
			{
				Object[] aNow = aToDestroy.ToArray();
				aToDestroy.Clear();
				foreach (Object o in aNow)
				{
					DestroyNow(o);
				}
			}
			aBehaviours.RemoveAll(b => b.bDestroyed);
			Time.time += Time.deltaTime;
			Input.aTouches = new Touch[0];
			Input.aButtonsDown = new bool[3];
			Input.aKeys.Clear();
			Input.fScroll = 0;
		}

		static void SendAll(string message)
		{
			for (int i = 0; i < aBehaviours.Count; i++)
			{
				MonoBehaviour b = aBehaviours[i];
				if (b.IsRunning() && b.HasMessage(message))
				{
					b.EnsureStarted();
					b.Send(message);
				}
			}
		}

		internal static void WakeUp(GameObject o)
		{
			foreach (MonoBehaviour b in o.Behaviours())
			{
				if (!b.gameObject.activeInHierarchy)
				{
					continue;
				}
				if (!b.bAwoken)
				{
					b.WakeUp();
				}
				else if (b.enabled)
				{
					b.Send("OnEnable");
				}
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.bDestroyed)
			{
				return;
			}
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null)
			{
				foreach (Transform t in g.transform.aChildren.ToArray())
				{
					DestroyNow(t.gameObject);
				}
				foreach (Component pPart in g.aComponents.ToArray())
				{
					DestroyNow(pPart);
				}
				if (g.transform.pParent != null)
				{
					g.transform.pParent.aChildren.Remove(g.transform);
				}
				aObjects.Remove(g);
			}
			else if (c is MonoBehaviour)
			{
				MonoBehaviour b = (MonoBehaviour)c;
				if (b.IsRunning())
				{
					b.Send("OnDisable");
				}
				if (b.bAwoken)
				{
					b.Send("OnDestroy");
				}
			}
			o.bDestroyed = true;
		}

		/// The scene object of that name, active or not.
		public static GameObject FindAny(string name)
		{
			return aObjects.Find(o => o.name == name);
		}

		/// What the player's show command prints of an object.
		public static string Describe(GameObject o)
		{
			StringBuilder s = new StringBuilder();
			s.AppendLine(o.name + ": active " + o.activeInHierarchy + ", position " + o.transform.position + ", rotation " + o.transform.rotation.eulerAngles);
			Renderer r = o.renderer;
			if (r != null)
			{
				s.AppendLine("  renderer: enabled " + r.enabled);
				foreach (Material m in r.materials)
				{
					s.Append("    material " + m.name + ":");
					foreach (KeyValuePair<string, Color> p in m.aColors)
					{
						s.Append(" " + p.Key + " " + p.Value);
					}
					foreach (KeyValuePair<string, float> p in m.aFloats)
					{
						s.Append(" " + p.Key + " " + p.Value);
					}
					foreach (KeyValuePair<string, Texture> p in m.aTextures)
					{
						s.Append(" " + p.Key + " " + (p.Value == null ? "(null)" : p.Value.name));
					}
					s.AppendLine();
				}
			}
			Light l = o.GetComponent<Light>();
			if (l != null)
			{
				s.AppendLine("  light: color " + l.color);
			}
			if (o.camera != null)
			{
				s.AppendLine("  camera: enabled " + o.camera.enabled + ", fieldOfView " + o.camera.fieldOfView.ToString("F1"));
			}
			if (o.animation != null)
			{
				foreach (AnimationState a in o.animation.aStates)
				{
					s.AppendLine("  animation " + a.name + ": time " + a.time.ToString("F2") + ", speed " + a.speed.ToString("F2") + ", playing " + a.bPlaying);
				}
			}
			foreach (Transform t in o.transform.aChildren)
			{
				s.AppendLine("  child " + t.name);
			}
			return s.ToString();
		}

		/// What the player's screen command prints: the last frame's OnGUI calls, then the colliders the main camera sees.
		public static string DescribeScreen()
		{
			StringBuilder s = new StringBuilder();
			foreach (DrawCall d in aDrawn)
			{
				s.AppendLine(d.ToString());
			}
			Camera c = Camera.main;
			foreach (GameObject o in aObjects)
			{
				if (c == null || o.GetComponent<Collider>() == null || !o.activeInHierarchy)
				{
					continue;
				}
				Vector3 v = c.WorldToScreenPoint(o.transform.position);
				if (v.z > 0 && v.x >= 0 && v.x < Screen.width && v.y >= 0 && v.y < Screen.height)
				{
					s.AppendLine("Collider " + o.name + " at (" + Mathf.Round(v.x) + ", " + Mathf.Round(Screen.height - v.y) + ")");
				}
			}
			return s.ToString();
		}
	}
}
