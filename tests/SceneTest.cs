using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using components;
using model;
using UnityEngine;
using utils.OpenClose;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Runs the player's own scene mobile_3 with the player's commands; fails when a frame printed an exception.
public abstract class SceneTest : IDisposable
{
	protected StringWriter pOut = new StringWriter();

	protected SceneTest()
	{
		Load("mobile_3");
	}

	/// Starts the scene afresh, the app's model as at launch, after prepare has had its say.
	protected void Load(string scene, int frames = 6, Action prepare = null)
	{
		// The reset comes before prepare so that prepare's changes to the model last into the
		// load.
		ResetModel();
		if (prepare != null)
		{
			prepare();
		}
		Player.AddScenes();
		// Exceptions are cleared before loading, so Dispose sees only those from this test.
		Host.Exceptions.Clear();
		Host.LoadScene(scene);
		Run("frames " + frames);
	}

	static Dictionary<FieldInfo, object> aLaunchModel;

	/// Puts the app's static model back as it was at launch (its variant list new and empty).
	static void ResetModel()
	{
		FieldInfo[] aFields = typeof(AppModel).GetFields(BindingFlags.Public | BindingFlags.Static);
		// Launch values are captured only on the first call and reused for every test after it.
		if (aLaunchModel == null)
		{
			aLaunchModel = new Dictionary<FieldInfo, object>();
			foreach (FieldInfo f in aFields)
			{
				aLaunchModel[f] = f.GetValue(null);
			}
		}
		foreach (FieldInfo f in aFields)
		{
			// Variant lists get a fresh empty list; restoring the launch value would hand back the
			// one list that earlier tests filled.
			f.SetValue(null, f.FieldType == typeof(List<Variant>) ? new List<Variant>() : aLaunchModel[f]);
		}
	}

	/// What Debug.Log printed while action ran.
	protected static string Log(Action action)
	{
		TextWriter pConsole = Console.Out;
		StringWriter pLog = new StringWriter();
		Console.SetOut(pLog);
		try
		{
			action();
		}
		finally
		{
			// Console output is restored in finally, so an action that throws does not leave
			// output captured.
			Console.SetOut(pConsole);
		}
		return pLog.ToString();
	}

	protected void Run(params string[] lines)
	{
		foreach (string sLine in lines)
		{
			Player.Run(sLine, pOut);
		}
	}

	protected void TapAt(float x, float y)
	{
		Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", x, y));
	}

	/// What OnGUI drew with that text, paging the panel on with N until it is shown.
	protected DrawCall Show(string text)
	{
		// At most four pages forward; if the text is still not drawn, the assert below fails the
		// test.
		for (int i = 0; i < 4 && !Drawn(text); i++)
		{
			Run("key N");
		}
		DrawCall d = Host.Drawn.Find(c => c.sText == text);
		Assert.True(d != null, text + " is not on the screen");
		return d;
	}

	/// Taps the middle of what OnGUI drew with that text.
	protected void Tap(string text)
	{
		DrawCall d = Show(text);
		TapAt(d.rRect.x + d.rRect.width / 2, d.rRect.y + d.rRect.height / 2);
		Run("frames 2");
	}

	/// Taps where the main camera sees the part.
	protected void TapPart(string name)
	{
		Vector3 v = Camera.main.WorldToScreenPoint(Part(name).transform.position);
		// WorldToScreenPoint counts y from the bottom, while a tap counts from the top.
		TapAt(v.x, Screen.height - v.y);
	}

	protected static GameObject Part(string name)
	{
		return Host.FindAny(name);
	}

	protected static bool Drawn(string text)
	{
		return Host.Drawn.Exists(c => c.sText == text);
	}

	/// Whether the button labelled text shows its tick, drawn at the middle of its top.
	protected static bool Ticked(string text)
	{
		DrawCall d = Host.Drawn.Find(c => c.sText == text);
		// The tick is a Box whose x equals the label's centre exactly.
		return Host.Drawn.Exists(c => c.sKind == "Box" && c.rRect.x == d.rRect.x + d.rRect.width / 2);
	}

	protected static bool IsOpen(string name)
	{
		return Part("BaseObject").GetComponent<OpenCloseScript>().GetOpenCloseObjects()[name].State == EOpenCloseState.eOpenCloseState_Open;
	}

	protected static AnimationState Clip(string name)
	{
		return Part(name).animation["Open"];
	}

	public void Dispose()
	{
		// Any exception printed by a frame during the test fails it here.
		Assert.Empty(Host.Exceptions);
	}
}
