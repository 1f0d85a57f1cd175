// A plain stand-in of the Unity engine's value types and services, not the engine itself: only the
// members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		static public Vector3 zero { get { return new Vector3(0, 0, 0); } }
		static public Vector3 forward { get { return new Vector3(0, 0, 1); } }

		static public Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		static public Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		static public Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		static public Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float len = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			float h = angle * Mathf.Deg2Rad / 2;
			float s = (float)Math.Sin(h) / len;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		// Unity's order: z, then x, then y.
		static public Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
		}

		static public Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		static public Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	// Scale and translation only: the renderer that would rotate is not rebuilt.
	public struct Matrix4x4
	{
		public float m00;
		public float m11;
		public float m03;
		public float m13;

		static public Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1;
				m.m11 = 1;
				return m;
			}
		}

		/// <summary>
		/// The rotation q and all z parts are dropped, unlike Unity's TRS, which builds the full
		/// rotation into the matrix.
		/// </summary>
		static public Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 m = new Matrix4x4();
			m.m00 = s.x;
			m.m11 = s.y;
			m.m03 = pos.x;
			m.m13 = pos.y;
			return m;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return x <= point.x && point.x < x + width && y <= point.y && point.y < y + height;
		}

		public override string ToString()
		{
			return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")";
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		static public Color white { get { return new Color(1, 1, 1); } }
	}

	static public class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		static public float Sign(float f)
		{
			return f < 0 ? -1 : 1;
		}

		static public float Sqrt(float f)
		{
			return (float)Math.Sqrt(f);
		}

		static public float Atan2(float y, float x)
		{
			return (float)Math.Atan2(y, x);
		}

		static public float Repeat(float t, float length)
		{
			return t - (float)Math.Floor(t / length) * length;
		}

		static public float LerpAngle(float a, float b, float t)
		{
			float delta = Repeat(b - a, 360);
			if(delta > 180)
			{
				delta -= 360;
			}
			return a + delta * Math.Max(0, Math.Min(1, t));
		}
	}

	static public class Random
	{
		static System.Random random = new System.Random();

		static public int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	static public class Time
	{
		static public float deltaTime;
		static public float time;
		static public float realtimeSinceStartup;
	}

	static public class Screen
	{
		/// <summary>
		/// A fixed 1280 by 800 that tests may overwrite, unlike Unity, where these report the real
		/// screen.
		/// </summary>
		static public int width = 1280;
		static public int height = 800;
	}

	static public class Debug
	{
		static public void Log(object message)
		{
			Console.WriteLine(message);
		}

		static public void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	public enum KeyCode
	{
		None,
		Escape,
		Return
	}

	static public class Input
	{
		static internal Touch[] touches = new Touch[0];

		static public int touchCount
		{
			get { return touches.Length; }
		}

		static public Touch GetTouch(int index)
		{
			return touches[index];
		}

		static public bool GetKeyDown(KeyCode code)
		{
			return Engine.key == code;
		}
	}

	public enum TouchScreenKeyboardType
	{
		Default
	}

	public class TouchScreenKeyboard
	{
		static internal TouchScreenKeyboard open;
		public string text;
		public bool done;

		/// <summary>
		/// Every argument but text is ignored and no keyboard appears; the keyboard stays not done
		/// until something sets done.
		/// </summary>
		static public TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false)
		{
			open = new TouchScreenKeyboard();
			open.text = text;
			return open;
		}
	}

	public enum SystemLanguage
	{
		English
	}

	static public class SystemInfo
	{
		static public string deviceUniqueIdentifier
		{
			// The machine name, not the device identifier Unity reports.
			get { return Environment.MachineName; }
		}
	}

	public class AsyncOperation
	{
		/// <summary>
		/// Done at once, unlike Unity, where a scene load completes over later frames.
		/// </summary>
		public bool isDone = true;
	}

	static public class Application
	{
		static public SystemLanguage systemLanguage = SystemLanguage.English;
		static public string loadedLevelName = string.Empty;

		// A setting: the PERSISTENT_DATA_PATH environment variable names the folder.
		static public string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if(string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Path.GetTempPath(), "rp3d");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Loads nothing: it only logs and records the name in loadedLevelName.
		/// </summary>
		static public AsyncOperation LoadLevelAsync(string name)
		{
			Debug.Log("LoadLevel: " + name);
			loadedLevelName = name;
			return new AsyncOperation();
		}
	}

	// Kept in a file under Application.persistentDataPath.
	static public class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values()
		{
			string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
			if(values == null || loadedFrom != file)
			{
				values = new Dictionary<string, string>();
				loadedFrom = file;
				if(File.Exists(file))
				{
					foreach(string line in File.ReadAllLines(file))
					{
						int tab = line.IndexOf('\t');
						values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
			}
			return values;
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, string> p in values)
			{
				lines.Add(p.Key + "\t" + p.Value);
			}
			File.WriteAllLines(loadedFrom, lines);
		}

		static public int GetInt(string key, int defaultValue = 0)
		{
			string value;
			return Values().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		static public string GetString(string key, string defaultValue = "")
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		static public void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		/// <summary>
		/// Rewrites the whole file on every set, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		static public void SetString(string key, string value)
		{
			Values()[key] = value;
			Save();
		}

		static public void DeleteAll()
		{
			Values().Clear();
			Save();
		}
	}

	static public class Resources
	{
		// Objects a scene or a test puts in the project's Resources.
		static public Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// The game's art is not in this repository: a texture is a blank placeholder named by its
		// path. No prefab is in it either.
		static public Object Load(string path, Type type = null)
		{
			// A path not in assets and not under Prefabs/ gives a blank 64 by 64 texture, where
			// Unity returns null for a missing asset; type is ignored.
			Object o;
			if(assets.TryGetValue(path, out o))
			{
				return o;
			}
			if(path.StartsWith("Prefabs/"))
			{
				return null;
			}
			Texture2D t = new Texture2D(64, 64);
			t.name = path;
			return t;
		}
	}

	public class WWW
	{
		static internal int pending;
		Task<string> task;

		public WWW(string url)
		{
			System.Threading.Interlocked.Increment(ref pending);
			if(url.StartsWith("file://"))
			{
				string path = url.Substring("file://".Length);
				task = Task.Run(() => File.ReadAllText(path));
			}
			else
			{
				// HttpClient honours the http_proxy setting.
				task = Task.Run(async () =>
				{
					using(HttpClient client = new HttpClient())
					{
						HttpResponseMessage response = await client.GetAsync(url);
						response.EnsureSuccessStatusCode();
						return await response.Content.ReadAsStringAsync();
					}
				});
			}
			task.ContinueWith(t => System.Threading.Interlocked.Decrement(ref pending));
		}

		public bool isDone
		{
			get { return task.IsCompleted; }
		}

		public string text
		{
			get { return task.IsCompletedSuccessfully ? task.Result : string.Empty; }
		}

		public string error
		{
			get { return task.IsFaulted ? task.Exception.GetBaseException().Message : null; }
		}
	}
}
