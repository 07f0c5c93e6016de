// Stand-in for Unity's built-in components and assets: Camera, Light, Animation, Renderer, Material, Texture, Rigidbody, Collider, Physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (GameObject o in Host.aObjects)
				{
					Camera c = o.camera;
					if (o.tag == "MainCamera" && o.activeInHierarchy && c != null && c.enabled)
					{
						return c;
					}
				}
				return null;
			}
		}

		float TanHalf()
		{
			return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float fAspect = (float)Screen.width / Screen.height;
			float fX = (2 * position.x / Screen.width - 1) * TanHalf() * fAspect;
			float fY = (2 * position.y / Screen.height - 1) * TanHalf();
			return new Ray(transform.position, transform.rotation * new Vector3(fX, fY, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float fAspect = (float)Screen.width / Screen.height;
			float fX = (v.x / (v.z * TanHalf() * fAspect) + 1) * 0.5f * Screen.width;
			float fY = (v.y / (v.z * TanHalf()) + 1) * 0.5f * Screen.height;
			return new Vector3(fX, fY, v.z);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class TrackedReference
	{
		public static bool operator ==(TrackedReference a, TrackedReference b)
		{
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(TrackedReference a, TrackedReference b)
		{
			return !ReferenceEquals(a, b);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class AnimationState : TrackedReference
	{
		public string name;
		public float time;
		public float speed = 1;
		public float length;
		internal bool bPlaying;

		internal void Advance(float deltaTime)
		{
			time += speed * deltaTime;
			if (time >= length && speed > 0)
			{
				time = length;
				bPlaying = false;
			}
			else if (time <= 0 && speed < 0)
			{
				time = 0;
				bPlaying = false;
			}
		}
	}

	public class Animation : Behaviour
	{
		internal List<AnimationState> aStates = new List<AnimationState>();

		/// <summary>
		/// Takes a name and a length, where Unity's AddClip takes an AnimationClip and a name. The
		/// clip here is only a state that counts time up to that length.
		/// </summary>
		public void AddClip(string name, float length)
		{
			AnimationState s = new AnimationState();
			s.name = name;
			s.length = length;
			aStates.Add(s);
		}

		public AnimationState this[string name]
		{
			get { return aStates.Find(s => s.name == name); }
		}

		public bool isPlaying
		{
			get { return aStates.Exists(s => s.bPlaying); }
		}

		public bool Play(string animation)
		{
			AnimationState pState = this[animation];
			if (pState == null)
			{
				return false;
			}
			foreach (AnimationState s in aStates)
			{
				s.bPlaying = s == pState;
			}
			return true;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		internal Dictionary<string, Color> aColors = new Dictionary<string, Color>();
		internal Dictionary<string, float> aFloats = new Dictionary<string, float>();
		internal Dictionary<string, Texture> aTextures = new Dictionary<string, Texture>();

		/// <summary>
		/// The string becomes the material's name, whereas Unity's older Material(string)
		/// constructor reads it as shader source.
		/// </summary>
		public Material(string name)
		{
			this.name = name;
		}

		public void SetColor(string propertyName, Color color)
		{
			aColors[propertyName] = color;
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			return aColors.TryGetValue(propertyName, out c) ? c : Color.black;
		}

		public void SetFloat(string propertyName, float value)
		{
			aFloats[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			float f;
			return aFloats.TryGetValue(propertyName, out f) ? f : 0;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			aTextures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return aTextures.TryGetValue(propertyName, out t) ? t : null;
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}
	}

	public class Renderer : Component
	{
		Material[] aMaterials = new Material[0];
		public bool enabled = true;

		/// <summary>
		/// Returns the stored Material itself, so material and sharedMaterial are one object.
		/// Unity's material getter makes a per-renderer copy on first use.
		/// </summary>
		public Material material
		{
			get { return aMaterials.Length > 0 ? aMaterials[0] : null; }
			set
			{
				if (aMaterials.Length == 0)
				{
					aMaterials = new Material[1];
				}
				aMaterials[0] = value;
			}
		}

		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}

		public Material[] materials
		{
			// Hands out the renderer's own array, so changing an element changes the renderer;
			// Unity returns a fresh array.
			get { return aMaterials; }
			set { aMaterials = value; }
		}

		internal override Component Clone()
		{
			Renderer r = (Renderer)base.Clone();
			r.aMaterials = (Material[])aMaterials.Clone();
			return r;
		}
	}

	public class RenderSettings : Object
	{
		public static Color ambientLight;
	}

	public class Rigidbody : Component
	{
		const float MAX_ANGULAR_VELOCITY = 7;
		public Vector3 angularVelocity = Vector3.zero;
		public float angularDrag = 0.05f;

		/// <summary>
		/// Adds the torque straight to angularVelocity with no mass or inertia, which Unity does
		/// only with ForceMode.VelocityChange.
		/// </summary>
		public void AddTorque(Vector3 torque)
		{
			angularVelocity = angularVelocity + torque;
		}

		internal void Step(float deltaTime)
		{
			if (angularVelocity.magnitude > MAX_ANGULAR_VELOCITY)
			{
				angularVelocity = angularVelocity.normalized * MAX_ANGULAR_VELOCITY;
			}
			float fSpeed = angularVelocity.magnitude;
			if (fSpeed > 0)
			{
				transform.rotation = Quaternion.AngleAxis(fSpeed * deltaTime * Mathf.Rad2Deg, angularVelocity / fSpeed) * transform.rotation;
			}
			angularVelocity = angularVelocity * Mathf.Clamp01(1 - angularDrag * deltaTime);
		}
	}

	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}

	public class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool bHit = false;
			foreach (GameObject o in Host.aObjects)
			{
				Collider c = o.GetComponent<Collider>();
				if (c == null || !o.activeInHierarchy)
				{
					continue;
				}
				Vector3 vToCentre = o.transform.position - ray.origin;
				float fAlong = Vector3.Dot(vToCentre, ray.direction);
				float fMiss = vToCentre.sqrMagnitude - fAlong * fAlong;
				if (fMiss > c.radius * c.radius)
				{
					continue;
				}
				float fDistance = fAlong - Mathf.Sqrt(c.radius * c.radius - fMiss);
				if (fDistance < 0 || (bHit && fDistance >= hitInfo.distance))
				{
					continue;
				}
				bHit = true;
				hitInfo = new RaycastHit { collider = c, distance = fDistance };
			}
			return bHit;
		}
	}
}
