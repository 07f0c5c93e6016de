// Stand-in for Unity's loading: Application, coroutines, WWW, AssetBundle, Resources, reading the Data folder beside the program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour pOwner;
		internal IEnumerator pRoutine;
		internal object pWaitFor;
		internal bool bDone;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			pOwner = owner;
			pRoutine = routine;
		}

		internal bool IsWaiting()
		{
			WWW w = pWaitFor as WWW;
			AsyncOperation a = pWaitFor as AsyncOperation;
			return (w != null && !w.isDone) || (a != null && !a.isDone);
		}

		internal void Step()
		{
			try
			{
				if (pRoutine.MoveNext())
				{
					pWaitFor = pRoutine.Current;
				}
				else
				{
					bDone = true;
				}
			}
			catch (Exception e)
			{
				bDone = true;
				Debug.LogException(e);
			}
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class Application
	{
		public static string dataPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			Host.pPendingLoad = new AsyncOperation();
			Host.sPendingScene = levelName;
			return Host.pPendingLoad;
		}

		public static void Quit()
		{
			Host.bQuit = true;
		}
	}

	public class Caching
	{
		public static bool ready
		{
			get { return true; }
		}
	}

	public class WWW : IDisposable
	{
		string sUrl;
		byte[] aBytes = new byte[0];
		AssetBundle pBundle;

		public bool isDone { get; private set; }
		public float progress { get; private set; }
		public string error { get; private set; }

		public WWW(string url)
		{
			sUrl = url;
			Host.aLoading.Add(this);
		}

		/// <summary>
		/// Ignores the version and caches nothing, where Unity keys its cache by that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url);
		}

		internal void Finish()
		{
			string sPath = null;
			if (sUrl.StartsWith("jar:file://") && sUrl.Contains("!/"))
			{
				string[] aParts = sUrl.Substring("jar:file://".Length).Split("!/", 2);
				sPath = aParts[0] + "/" + aParts[1];
			}
			else if (sUrl.StartsWith("file://"))
			{
				sPath = sUrl.Substring("file://".Length);
			}
			if (sPath == null || !File.Exists(sPath))
			{
				error = "Couldn't open file " + (sPath ?? sUrl);
			}
			else
			{
				aBytes = File.ReadAllBytes(sPath);
			}
			progress = 1;
			isDone = true;
		}

		public byte[] bytes
		{
			get { return aBytes; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(aBytes); }
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = Resources.ReadPng(aBytes);
				t.name = Path.GetFileNameWithoutExtension(sUrl);
				return t;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (pBundle == null && error == null)
				{
					pBundle = new AssetBundle(text);
				}
				return pBundle;
			}
		}

		public void Dispose()
		{
			aBytes = new byte[0];
		}
	}

	public class AssetBundle : Object
	{
		List<string> aNames = new List<string>();
		bool bUnloaded;

		/// <summary>
		/// Takes text with one asset name per line, the first naming the bundle, whereas Unity
		/// bundles are binary files. Load then makes an empty GameObject for any listed name.
		/// </summary>
		internal AssetBundle(string text)
		{
			foreach (string sLine in text.Split('\n'))
			{
				if (sLine.Trim() != string.Empty)
				{
					aNames.Add(sLine.Trim());
				}
			}
			name = aNames.Count > 0 ? aNames[0] : string.Empty;
		}

		public Object mainAsset
		{
			get { return aNames.Count > 0 ? Load(aNames[0]) : null; }
		}

		public Object Load(string name)
		{
			if (bUnloaded || !aNames.Contains(name))
			{
				return null;
			}
			return new GameObject(name, false);
		}

		public AssetBundleRequest LoadAsync(string name, Type type)
		{
			AssetBundleRequest r = new AssetBundleRequest();
			r.asset = Load(name);
			r.progress = 1;
			r.isDone = true;
			return r;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			// The argument is ignored and no loaded object is destroyed, which Unity does when it
			// is true.
			bUnloaded = true;
		}
	}

	public class Resources
	{
		static Dictionary<string, Object> aLoaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object o;
			if (aLoaded.TryGetValue(path, out o))
			{
				return o;
			}
			string sFile = Path.Combine(Application.dataPath, "Resources", path);
			if (path == string.Empty)
			{
				o = null;
			}
			else if (File.Exists(sFile + ".png"))
			{
				o = ReadPng(File.ReadAllBytes(sFile + ".png"));
			}
			else if (File.Exists(sFile + ".guiskin"))
			{
				o = new GUISkin();
			}
			else if (File.Exists(sFile + ".mat"))
			{
				o = new Material(string.Empty);
			}
			if (o != null)
			{
				o.name = Path.GetFileName(path);
			}
			aLoaded[path] = o;
			return o;
		}

		internal static Texture2D ReadPng(byte[] data)
		{
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
			{
				return new Texture2D(8, 8);
			}
			return new Texture2D(ReadInt(data, 16), ReadInt(data, 20));
		}

		static int ReadInt(byte[] data, int offset)
		{
			return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
		}
	}
}
