// Stand-in for Unity's scene graph: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string sName = string.Empty;
		internal bool bDestroyed;

		public virtual string name
		{
			get { return sName; }
			set { sName = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.bDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object o)
		{
			return this == o as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static void Destroy(Object o)
		{
			if (o)
			{
				Host.aToDestroy.Add(o);
			}
		}

		/// <summary>
		/// Only a GameObject can be copied here and anything else throws, where Unity also accepts
		/// components and assets.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject pOriginal = original as GameObject;
			if (pOriginal == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null or not a GameObject.");
			}
			GameObject pCopy = pOriginal.Copy(null);
			pCopy.name = pOriginal.name + "(Clone)";
			Host.WakeUp(pCopy);
			return pCopy;
		}
	}

	public class ScriptableObject : Object
	{
	}

	public class MissingReferenceException : SystemException
	{
	}

	public class GameObject : Object
	{
		internal List<Component> aComponents = new List<Component>();
		internal bool bActiveSelf = true;
		internal bool bInScene;
		Transform pTransform;

		/// <summary>
		/// A plain field that takes any string, where Unity throws when an undefined tag is set.
		/// FindGameObjectsWithTag likewise returns an empty array for an undefined tag instead of
		/// throwing.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			bInScene = inScene;
			pTransform = AddComponent<Transform>();
			if (inScene)
			{
				Host.aObjects.Add(this);
			}
		}

		public Transform transform
		{
			get { return pTransform; }
		}

		public bool activeSelf
		{
			get { return bActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				return bActiveSelf && !bDestroyed && (pTransform.parent == null || pTransform.parent.gameObject.activeInHierarchy);
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value)
		{
			if (value == bActiveSelf)
			{
				return;
			}
			List<MonoBehaviour> aBefore = Behaviours();
			List<bool> aWasActive = aBefore.ConvertAll(b => b.IsRunning());
			bActiveSelf = value;
			if (Host.bBuilding)
			{
				return;
			}
			for (int i = 0; i < aBefore.Count; i++)
			{
				if (aWasActive[i] && !aBefore[i].gameObject.activeInHierarchy)
				{
					aBefore[i].Send("OnDisable");
				}
			}
			if (value)
			{
				Host.WakeUp(this);
			}
		}

		internal List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> aList = new List<MonoBehaviour>();
			foreach (Component c in aComponents)
			{
				if (c is MonoBehaviour && !c.bDestroyed)
				{
					aList.Add((MonoBehaviour)c);
				}
			}
			foreach (Transform t in pTransform.aChildren)
			{
				aList.AddRange(t.gameObject.Behaviours());
			}
			return aList;
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.pGameObject = this;
			aComponents.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				Host.aBehaviours.Add(b);
				if (!Host.bBuilding && bInScene && activeInHierarchy)
				{
					b.WakeUp();
				}
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in aComponents)
			{
				if (type.IsInstanceOfType(c) && !c.bDestroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponent(typeof(T)) as T;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> aFound = new List<T>();
			Collect(aFound);
			return aFound.ToArray();
		}

		void Collect<T>(List<T> aFound) where T : Component
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component c in aComponents)
			{
				if (c is T && !c.bDestroyed)
				{
					aFound.Add((T)c);
				}
			}
			foreach (Transform t in pTransform.aChildren)
			{
				t.gameObject.Collect(aFound);
			}
		}

		/// <summary>
		/// Matches the whole name only, where Unity's Find also accepts a path of names joined by
		/// '/'.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject o in Host.aObjects)
			{
				if (o.name == name && o.activeInHierarchy)
				{
					return o;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.aObjects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject pCopy = new GameObject(name, true);
			pCopy.tag = tag;
			pCopy.bActiveSelf = bActiveSelf;
			pCopy.transform.parent = parent;
			pCopy.transform.localPosition = transform.localPosition;
			pCopy.transform.localRotation = transform.localRotation;
			foreach (Component c in aComponents)
			{
				if (c is Transform)
				{
					continue;
				}
				Component pClone = c.Clone();
				pClone.pGameObject = pCopy;
				pCopy.aComponents.Add(pClone);
				if (pClone is MonoBehaviour)
				{
					Host.aBehaviours.Add((MonoBehaviour)pClone);
				}
			}
			foreach (Transform t in transform.aChildren)
			{
				t.gameObject.Copy(pCopy.transform);
			}
			return pCopy;
		}
	}

	public class Component : Object
	{
		internal GameObject pGameObject;

		public GameObject gameObject
		{
			get { return pGameObject; }
		}

		public Transform transform
		{
			get { return pGameObject.transform; }
		}

		public override string name
		{
			get { return pGameObject.name; }
			set { pGameObject.name = value; }
		}

		/// <summary>
		/// Fields are copied one to one, so a reference a script holds to another object in the
		/// original hierarchy still points there in the copy. Unity's Instantiate redirects such
		/// references to the matching copies.
		/// </summary>
		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component
	{
		internal Transform pParent;
		internal List<Transform> aChildren = new List<Transform>();
		Vector3 vLocalPosition = Vector3.zero;
		Quaternion qLocalRotation = Quaternion.identity;

		public Transform parent
		{
			get { return pParent; }
			set
			{
				Vector3 vPosition = position;
				Quaternion qRotation = rotation;
				if (pParent != null)
				{
					pParent.aChildren.Remove(this);
				}
				pParent = value;
				if (pParent != null)
				{
					pParent.aChildren.Add(this);
				}
				position = vPosition;
				rotation = qRotation;
			}
		}

		public Vector3 localPosition
		{
			get { return vLocalPosition; }
			set { vLocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return qLocalRotation; }
			set { qLocalRotation = value; }
		}

		/// <summary>
		/// Positions and rotations compose through parents with no scale, since this Transform has
		/// no localScale, unlike Unity's.
		/// </summary>
		public Vector3 position
		{
			get { return pParent == null ? vLocalPosition : pParent.position + pParent.rotation * vLocalPosition; }
			set { vLocalPosition = pParent == null ? value : Quaternion.Inverse(pParent.rotation) * (value - pParent.position); }
		}

		public Quaternion rotation
		{
			get { return pParent == null ? qLocalRotation : pParent.rotation * qLocalRotation; }
			set { qLocalRotation = pParent == null ? value : Quaternion.Inverse(pParent.rotation) * value; }
		}

		public void Rotate(Vector3 eulerAngles)
		{
			qLocalRotation = qLocalRotation * Quaternion.Euler(eulerAngles);
		}
	}

	public class Behaviour : Component
	{
		bool bEnabled = true;

		public bool enabled
		{
			get { return bEnabled; }
			set
			{
				if (value == bEnabled)
				{
					return;
				}
				MonoBehaviour b = this as MonoBehaviour;
				bool bWasRunning = b != null && b.IsRunning();
				bEnabled = value;
				if (b != null && !Host.bBuilding && b.bAwoken && gameObject.activeInHierarchy)
				{
					if (value)
					{
						b.Send("OnEnable");
					}
					else if (bWasRunning)
					{
						b.Send("OnDisable");
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static Dictionary<string, MethodInfo> aMessages = new Dictionary<string, MethodInfo>();
		internal bool bAwoken;
		internal bool bStarted;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine pCoroutine = new Coroutine(this, routine);
			pCoroutine.Step();
			if (!pCoroutine.bDone)
			{
				Host.aCoroutines.Add(pCoroutine);
			}
			return pCoroutine;
		}

		internal bool IsRunning()
		{
			return bAwoken && enabled && !bDestroyed && gameObject.activeInHierarchy;
		}

		internal void WakeUp()
		{
			if (bAwoken || bDestroyed)
			{
				return;
			}
			bAwoken = true;
			Send("Awake");
			if (enabled && !bDestroyed)
			{
				Send("OnEnable");
			}
		}

		internal bool HasMessage(string message)
		{
			return FindMessage(GetType(), message) != null;
		}

		// Start runs once, before the script's first FixedUpdate, Update or OnGUI
		internal void EnsureStarted()
		{
			if (!bStarted)
			{
				bStarted = true;
				Send("Start");
			}
		}

		internal void Send(string message)
		{
			MethodInfo m = FindMessage(GetType(), message);
			if (m == null)
			{
				return;
			}
			try
			{
				m.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		static MethodInfo FindMessage(Type type, string message)
		{
			string sKey = type.FullName + "." + message;
			MethodInfo m;
			if (aMessages.TryGetValue(sKey, out m))
			{
				return m;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					break;
				}
			}
			aMessages[sKey] = m;
			return m;
		}
	}
}
