// The start: stands in for the Unity player, the host program that loads the scenes and runs the frame loop.
// Its scenes `splash` and `mobile_3` are placeholders made in code; its frames are driven by commands typed on standard input.
using System;
using System.IO;
using UnityEngine;
using utils.CarCamera;
using utils.OpenClose;

public static class Player
{
	const string OPEN_CLOSE_TAG = "OpenClose";
	const string ANIM_NAME = "Open";
	const float ANIM_LENGTH = 0.5f;

	// name, parent, position in the car
	static readonly object[,] aCarParts = {
		{ "backDoor_L2", "", 0.9f, 0.6f, 0.6f }, { "Alloys", "", 0f, 0.3f, 0f }, { "WheelCaps", "", 0f, 0.3f, 0f },
		{ "low_poly_tyre", "", 0f, 0.3f, 0f }, { "Bonet_Active", "", 0f, 0.7f, -1.8f }, { "Bonet_Elegance", "", 0f, 0.7f, -1.8f },
		{ "SteeringActive", "", -0.4f, 0.9f, -0.6f }, { "SteeringAmbition", "", -0.4f, 0.9f, -0.6f },
		{ "ActiveStereo", "", 0f, 0.8f, -0.7f }, { "AmbitionStereo", "", 0f, 0.8f, -0.7f }, { "Sunroof_Active", "", 0f, 1.45f, 0f },
		{ "Headlamp_Active", "", 0f, 0.7f, -2.2f }, { "Headlamp_Elegance", "", 0f, 0.7f, -2.2f },
		{ "window_beading_left_front", "", 0.85f, 1.2f, -0.4f }, { "window_beading_right_front", "", -0.85f, 1.2f, -0.4f },
		{ "window_beading_left_rear", "", 0.85f, 1.2f, 0.6f }, { "window_beading_right_rear", "", -0.85f, 1.2f, 0.6f },
		{ "GearBaseObject", "", 0f, 0.6f, -0.3f }, { "GearLever_Auto", "", 0f, 0.7f, -0.3f }, { "GearLever_Manual", "", 0f, 0.7f, -0.3f },
		{ "Gearlever_Active", "GearLever_Manual", 0f, 0.75f, -0.3f }, { "Gearlever_Ambition", "GearLever_Manual", 0f, 0.75f, -0.3f },
		{ "RightFrontDoorPanel", "", -0.8f, 0.7f, -0.4f }, { "RightRearDoorPanel", "", -0.8f, 0.7f, 0.6f },
		{ "LeftRearDoorPanel", "", 0.8f, 0.7f, 0.6f }, { "LeftFrontDoorPanel", "", 0.8f, 0.7f, -0.4f },
		{ "FrontSeatR2", "", -0.4f, 0.6f, 0.1f }, { "Foglamp_Reflector_L", "", 0.7f, 0.3f, -2.25f },
		{ "SeatBase_Active", "", -0.4f, 0.35f, 0.1f }, { "SeatBase_Elegance", "", -0.4f, 0.35f, 0.1f },
		{ "Indicator_MidLeft", "", 0.9f, 0.6f, -1.4f }, { "Indicator_MidRight", "", -0.9f, 0.6f, -1.4f },
		{ "Leds_Elegance", "", 0f, 0.65f, -2.2f }, { "Lumber_Arrow", "", -0.4f, 0.7f, 0.3f }, { "Lumber_Verticle", "", -0.4f, 0.7f, 0.3f },
		{ "Elegance_Lumber_Copas", "", 0.4f, 0.7f, 0.3f }, { "Manual_Peddle", "", -0.4f, 0.2f, -0.9f }, { "Pedalautomtc", "", -0.4f, 0.2f, -0.9f },
		{ "rear_parking_sensor_ambition", "", 0f, 0.4f, 2.3f }, { "Rearviewmirror_active", "", 0f, 1.3f, -0.5f },
		{ "Rearviewmirror_ambition", "", 0f, 1.3f, -0.5f }, { "RightWall", "", -0.9f, 0.9f, 0f }, { "tailLamp", "", 0f, 0.8f, 2.3f },
		{ "Copas_Seatbase_Active", "", 0.4f, 0.35f, 0.1f }, { "Copas_Seatbase_Elegance", "", 0.4f, 0.35f, 0.1f },
		{ "Acc_Body", "", 0f, 0.8f, 0f }, { "Acc_Cabin", "", 0f, 0.6f, 0f }, { "Acc_Wheels", "", 0f, 0.3f, 0f },
	};

	// the parts OpenCloseScript opens and closes: name, position in the car, collider radius
	static readonly object[,] aOpenCloseParts = {
		{ "HeadLight_L", 0.7f, 0.7f, -2.2f, 0.2f }, { "HeadLight_R", -0.7f, 0.7f, -2.2f, 0.2f },
		{ "FOG_Light_L", 0.7f, 0.3f, -2.3f, 0.15f }, { "FOG_Light_R", -0.7f, 0.3f, -2.3f, 0.15f },
		{ "HeadLampWasher_L", 0.45f, 0.45f, -2.3f, 0.1f }, { "HeadLampWasher_R", -0.45f, 0.45f, -2.3f, 0.1f },
		{ "FrontLeftDoorCntrl", 0.9f, 0.6f, -0.5f, 0.3f }, { "BackDoorL", 0.9f, 0.6f, 0.6f, 0.3f },
		{ "FrontRightDoorCntrl", -0.9f, 0.6f, -0.5f, 0.3f }, { "BackDoorR", -0.9f, 0.6f, 0.6f, 0.3f },
		{ "BootCntrl", 0f, 0.8f, 2.2f, 0.3f }, { "Indicatr", 0f, 0.6f, 2.35f, 0.1f },
		{ "FrontWindw_L", 0.85f, 1.0f, -0.4f, 0.1f }, { "FrontWindw_R", -0.85f, 1.0f, -0.4f, 0.1f },
		{ "backDoorWindor_2", 0.85f, 1.0f, 0.6f, 0.1f }, { "backDoorWindor_R", -0.85f, 1.0f, 0.6f, 0.1f },
		{ "SeatCntrlBckFrnt", -0.4f, 0.4f, 0f, 0.1f }, { "SeatCntrlRecline", -0.4f, 0.8f, 0.2f, 0.1f },
		{ "SeatBaseRotateRear", -0.4f, 0.4f, 0.2f, 0.05f }, { "SeatCntrUpDwn", -0.3f, 0.45f, 0.1f, 0.05f },
		{ "SideMrrCntrlLeft", 1.0f, 1.0f, -0.7f, 0.1f }, { "SideMrrCntrlRight", -1.0f, 1.0f, -0.7f, 0.1f },
		{ "SteeringCntrlRotate", -0.4f, 0.9f, -0.6f, 0.1f }, { "SteeringCntrlTelscopy", -0.4f, 0.8f, -0.55f, 0.05f },
		{ "GLoveBoxCntrl", 0.4f, 0.7f, -0.8f, 0.1f }, { "handrestCntrlBack", 0f, 0.6f, 1.0f, 0.1f },
		{ "JumboboxCntrl", 0f, 0.6f, -0.1f, 0.1f }, { "ReadingLamp", 0f, 1.35f, -0.3f, 0.1f },
		{ "SunRoof_Ambition", 0f, 1.45f, 0f, 0.2f }, { "VisorNetCntrl", 0f, 1.1f, 1.6f, 0.2f },
	};

	// the eleven interior camera spots and the part each looks at
	static readonly string[,] aInteriorSpots = {
		{ "Interior_FreeCamHolder", "JumboboxCntrl" }, { "Interior_WindowCamHolder", "FrontWindw_L" },
		{ "Interior_SeatCamHolder", "SeatCntrlBckFrnt" }, { "Interior_OrvmCamHolder", "SideMrrCntrlLeft" },
		{ "Interior_SteeringCamHolder", "SteeringCntrlRotate" }, { "Interior_GloveBoxCamHolder", "GLoveBoxCntrl" },
		{ "Interior_RearArmRestCamHolder", "handrestCntrlBack" }, { "Interior_JumboBoxCamHolder", "JumboboxCntrl" },
		{ "Interior_ReadingLampCamHolder", "ReadingLamp" }, { "Interior_SunroofCamHolder", "SunRoof_Ambition" },
		{ "Interior_RearWindscreenCamHolder", "VisorNetCntrl" },
	};

	public static void Main(string[] args)
	{
		AddScenes();
		// Starts from the scene named splash, where the Unity player starts from the first scene
		// listed in the build settings.
		Host.LoadScene("splash");
		string sLine;
		while (!Host.QuitRequested && (sLine = Console.ReadLine()) != null)
		{
			Run(sLine, Console.Out);
		}
	}

	public static void AddScenes()
	{
		Host.AddScene("splash", BuildSplash);
		Host.AddScene("mobile_3", BuildMobile3);
	}

	static void BuildSplash()
	{
		new GameObject("Splash").AddComponent<SplashScript>();
	}

	static GameObject Make(string name, GameObject parent, Vector3 position)
	{
		GameObject o = new GameObject(name);
		if (parent != null)
		{
			o.transform.parent = parent.transform;
		}
		o.transform.localPosition = position;
		return o;
	}

	static void AddRenderer(GameObject o, int materials)
	{
		Material[] aMaterials = new Material[materials];
		for (int i = 0; i < materials; i++)
		{
			aMaterials[i] = new Material(o.name + (i == 0 ? string.Empty : "_" + i));
		}
		o.AddComponent<Renderer>().materials = aMaterials;
	}

	static Quaternion LookFrom(Vector3 from, Vector3 to)
	{
		Vector3 d = to - from;
		return Quaternion.Euler(-Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
	}

	static void BuildMobile3()
	{
		GameObject pTarget = Make("TargetObject", null, Vector3.zero);
		GameObject pCar = Make("Octavia_AllVariants_Final", pTarget, Vector3.zero);
		AddRenderer(pCar, 1);
		for (int i = 0; i < aCarParts.GetLength(0); i++)
		{
			string sParent = (string)aCarParts[i, 1];
			GameObject o = Make((string)aCarParts[i, 0], sParent == string.Empty ? pCar : GameObject.Find(sParent), new Vector3((float)aCarParts[i, 2], (float)aCarParts[i, 3], (float)aCarParts[i, 4]));
			AddRenderer(o, o.name == "window_beading_left_front" ? 2 : 1);
		}
		for (int i = 0; i < aOpenCloseParts.GetLength(0); i++)
		{
			GameObject o = Make((string)aOpenCloseParts[i, 0], pCar, new Vector3((float)aOpenCloseParts[i, 1], (float)aOpenCloseParts[i, 2], (float)aOpenCloseParts[i, 3]));
			o.tag = OPEN_CLOSE_TAG;
			AddRenderer(o, 1);
			o.AddComponent<Collider>().radius = (float)aOpenCloseParts[i, 4];
			o.AddComponent<Animation>().AddClip(ANIM_NAME, ANIM_LENGTH);
			if (o.name.StartsWith("FOG_Light"))
			{
				o.AddComponent<Light>();
			}
		}
		for (int i = 0; i < aInteriorSpots.GetLength(0); i++)
		{
			Vector3 vPart = GameObject.Find(aInteriorSpots[i, 1]).transform.position;
			Vector3 vSpot = vPart + new Vector3(0, 0.3f, vPart.z < 0.5f ? 0.8f : -0.8f);
			if (i == 0)
			{
				vSpot = new Vector3(-0.4f, 1.1f, 0.4f);
			}
			Make(aInteriorSpots[i, 0], pCar, vSpot).transform.rotation = LookFrom(vSpot, vPart);
		}

		AddRenderer(Make("Evnmt_Merc", null, new Vector3(0, 0, 20)), 1);
		Make("Exterior_Light", null, new Vector3(0, 5, -5)).AddComponent<Light>();
		Make("Lights_Interior", null, new Vector3(0, 1.3f, 0)).AddComponent<Light>();
		Make("StartCameraHolder", null, new Vector3(0, 0.6f, -10)).AddComponent<Camera>();

		GameObject pExteriorHolder = Make("ExteriorCameraHolder", null, new Vector3(0, 0.6f, 0));
		GameObject pExteriorCamera = Make("ExteriorCamera", pExteriorHolder, new Vector3(0, 0, -10));
		pExteriorCamera.tag = "MainCamera";
		pExteriorCamera.AddComponent<Camera>();
		CarRotation_New pRotation = pExteriorCamera.AddComponent<CarRotation_New>();
		pRotation.pTargetObject = pTarget;
		pRotation.pCameraObject = pExteriorHolder;

		GameObject pInteriorHolder = Make("InteriorCameraHolder", null, new Vector3(0, 1.1f, 0));
		GameObject pInteriorCamera = Make("InteriorCamera", pInteriorHolder, Vector3.zero);
		pInteriorCamera.tag = "MainCamera";
		pInteriorCamera.AddComponent<Camera>();
		pInteriorHolder.AddComponent<InteriorCamera>();

		GameObject pBase = Make("BaseObject", null, Vector3.zero);
		pBase.AddComponent<MainScript>();
		OpenCloseScript pOpenClose = pBase.AddComponent<OpenCloseScript>();
		pOpenClose.sObjectTag = OPEN_CLOSE_TAG;
		pOpenClose.sAnimName = ANIM_NAME;
	}

	/// <summary>
	/// Commands give y measured from the top of the screen, while Unity's touch positions and
	/// deltas count y up from the bottom, so both are flipped here.
	/// </summary>
	static Touch MakeTouch(int finger, TouchPhase phase, float x, float y, Vector2 delta)
	{
		Touch t = new Touch();
		t.fingerId = finger;
		t.phase = phase;
		t.position = new Vector2(x, Screen.height - y);
		t.deltaPosition = new Vector2(delta.x, -delta.y);
		t.deltaTime = Time.deltaTime;
		return t;
	}

	/// Carries out one command line (see the README) and writes what it prints to output.
	public static void Run(string line, TextWriter output)
	{
		string[] a = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
		{
			return;
		}
		float[] f = new float[a.Length];
		for (int i = 1; i < a.Length; i++)
		{
			float.TryParse(a[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f[i]);
		}
		switch (a[0])
		{
		case "frames":
			Host.RunFrames((int)f[1]);
			break;
		case "tap":
			Host.SetTouches(MakeTouch(0, TouchPhase.Began, f[1], f[2], Vector2.zero));
			Host.RunFrame();
			Host.SetTouches(MakeTouch(0, TouchPhase.Ended, f[1], f[2], Vector2.zero));
			Host.RunFrame();
			break;
		case "drag":
			{
				int iSteps = Math.Max(1, (int)f[5]);
				Vector2 vStep = new Vector2((f[3] - f[1]) / iSteps, (f[4] - f[2]) / iSteps);
				Host.SetTouches(MakeTouch(0, TouchPhase.Began, f[1], f[2], Vector2.zero));
				Host.RunFrame();
				for (int i = 1; i <= iSteps; i++)
				{
					Host.SetTouches(MakeTouch(0, TouchPhase.Moved, f[1] + vStep.x * i, f[2] + vStep.y * i, vStep));
					Host.RunFrame();
				}
				Host.SetTouches(MakeTouch(0, TouchPhase.Ended, f[3], f[4], Vector2.zero));
				Host.RunFrame();
			}
			break;
		case "pinch":
			{
				int iSteps = Math.Max(1, (int)f[5]);
				float fStep = (f[4] - f[3]) / iSteps;
				Host.SetTouches(MakeTouch(0, TouchPhase.Began, f[1] - f[3] / 2, f[2], Vector2.zero), MakeTouch(1, TouchPhase.Began, f[1] + f[3] / 2, f[2], Vector2.zero));
				Host.RunFrame();
				for (int i = 1; i <= iSteps; i++)
				{
					float d = f[3] + fStep * i;
					Host.SetTouches(MakeTouch(0, TouchPhase.Moved, f[1] - d / 2, f[2], new Vector2(-fStep / 2, 0)), MakeTouch(1, TouchPhase.Moved, f[1] + d / 2, f[2], new Vector2(fStep / 2, 0)));
					Host.RunFrame();
				}
				Host.SetTouches(MakeTouch(0, TouchPhase.Ended, f[1] - f[4] / 2, f[2], Vector2.zero), MakeTouch(1, TouchPhase.Ended, f[1] + f[4] / 2, f[2], Vector2.zero));
				Host.RunFrame();
			}
			break;
		case "key":
			Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
			Host.RunFrame();
			break;
		case "scroll":
			Host.Scroll(f[1]);
			Host.RunFrame();
			break;
		case "screen":
			output.Write(Host.DescribeScreen());
			break;
		case "show":
			{
				string sName = line.Trim().Substring(4).Trim();
				GameObject o = Host.FindAny(sName);
				output.Write(o == null ? sName + ": not found\n" : Host.Describe(o));
			}
			break;
		default:
			output.WriteLine("unknown command: " + a[0]);
			break;
		}
	}
}
