// Stand-in for Unity's input, GUI, screen, time and log: Input, Touch, Event, GUI, GUISkin, GUIStyle, Screen, Time, Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		Escape,
		N,
		P
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
	}

	public class Input
	{
		internal static Touch[] aTouches = new Touch[0];
		internal static Vector2 vMouse = Vector2.zero;
		internal static bool[] aButtonsDown = new bool[3];
		internal static List<KeyCode> aKeys = new List<KeyCode>();
		internal static float fScroll;

		public static int touchCount
		{
			get { return aTouches.Length; }
		}

		// as Unity, a finger that is not down is out of bounds
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= aTouches.Length)
			{
				throw new ArgumentException("Index out of bounds.");
			}
			return aTouches[index];
		}

		public static Vector3 mousePosition
		{
			get { return new Vector3(vMouse.x, vMouse.y, 0); }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return aButtonsDown[button];
		}

		public static bool GetKey(KeyCode key)
		{
			return aKeys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			// Same as GetKey here, and both last only the frame the host set; Unity keeps GetKey
			// true while the key is held.
			return aKeys.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			// Any axis but the scroll wheel gives 0 here, unlike Unity's configured axes.
			return axisName == "Mouse ScrollWheel" ? fScroll : 0;
		}
	}

	public enum EventType
	{
		MouseDown = 0,
		Repaint = 7,
		[Obsolete("Use MouseDown instead")]
		mouseDown = 0
	}

	public class Event
	{
		public static Event current;
		public EventType type = EventType.Repaint;
		public int button;
		public Vector2 mousePosition;
	}

	public enum FontStyle
	{
		Normal,
		Bold
	}

	public enum TextAnchor
	{
		MiddleLeft,
		MiddleCenter
	}

	public class RectOffset
	{
		public int left;
		public int right;
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset overflow = new RectOffset();
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	/// One call made in OnGUI, as the host shows it.
	public class DrawCall
	{
		public string sKind;
		public Rect rRect;
		public string sText;

		public override string ToString()
		{
			return sKind + " " + rRect + " " + sText;
		}
	}

	public class GUI
	{
		public static GUISkin skin;

		static void Draw(string kind, Rect position, string text)
		{
			Host.aDrawn.Add(new DrawCall { sKind = kind, rRect = position, sText = text });
		}

		static bool Pressed(Rect position)
		{
			return Event.current.type == EventType.MouseDown && position.Contains(Event.current.mousePosition);
		}

		public static void Label(Rect position, string text)
		{
			Draw("Label", position, text);
		}

		/// <summary>
		/// The style is ignored in this stub; Unity draws the label with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw("Label", position, text);
		}

		public static void Box(Rect position, string text)
		{
			Draw("Box", position, text);
		}

		public static bool Button(Rect position, string text)
		{
			Draw("Button", position, text);
			return Pressed(position);
		}

		public static int Toolbar(Rect position, int selected, string[] texts)
		{
			float fWidth = position.width / texts.Length;
			for (int i = 0; i < texts.Length; i++)
			{
				Rect rButton = new Rect(position.x + i * fWidth, position.y, fWidth, position.height);
				Draw(i == selected ? "Toolbar*" : "Toolbar", rButton, texts[i]);
				if (Pressed(rButton))
				{
					selected = i;
				}
			}
			return selected;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Draw("Texture", position, image == null ? "(null)" : image.name);
		}
	}

	public class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 here, where Unity gives the size of the game window.
		/// </summary>
		public static int width
		{
			get { return 1024; }
		}

		public static int height
		{
			get { return 768; }
		}
	}

	public class Time
	{
		public static float time;
		/// <summary>
		/// A fixed step of 1/60 s here; Unity measures each frame's duration.
		/// </summary>
		public static float deltaTime = 1 / 60f;
	}

	public class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogException(Exception exception)
		{
			Host.aExceptions.Add(exception);
			Console.WriteLine(exception);
		}
	}
}
