// Stand-in for Unity's services and built-in components: Time, Random, Debug, PlayerPrefs (kept in a file),
// Application, Input, WWW and WWWForm (real HTTP), SystemInfo, the Android bridge (calls recorded),
// TextMesh, AudioSource, LineRenderer, Renderer, Collider and the yield instructions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		internal int readyFrame;
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float time { get { return (float)Player.now; } }
		public static float realtimeSinceStartup { get { return (float)Player.now; } }
		public static float deltaTime { get { return Player.FrameTime; } }
	}

	public static class Random
	{
		/// <summary>
		/// The generator starts from the fixed seed 1, so runs repeat the same draws unless Seed is
		/// called, while Unity seeds its generator differently at each start.
		/// </summary>
		static System.Random rng = new System.Random(1);
		internal static void Seed(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned here, while Unity's float
		/// Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		static void Write(string line, bool error)
		{
			Player.Log.Add(line);
			if (error) Player.Errors.Add(line);
		}
		public static void Log(object message) { Write(Convert.ToString(message), false); }
		public static void LogWarning(object message) { Write("Warning: " + message, false); }
		public static void LogError(object message) { Write("Error: " + message, true); }
		public static void LogException(Exception e) { Write("Exception: " + e, true); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string loadedFrom;
		/// <summary>The file the preferences are kept in; UNITY_PREFS or playerprefs.json in the working folder.</summary>
		public static string Path = Environment.GetEnvironmentVariable("UNITY_PREFS") ?? "playerprefs.json";
		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null || loadedFrom != Path)
				{
					loadedFrom = Path;
					prefs = File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}
		/// <summary>
		/// Every set rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		static void Set(string key, string value) { Prefs[key] = value; Save(); }
		static string Get(string key, char type) { string v; return Prefs.TryGetValue(key, out v) && v[0] == type ? v.Substring(2) : null; }
		public static void SetInt(string key, int value) { Set(key, "i:" + value); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static void Save() { File.WriteAllText(Path, JsonSerializer.Serialize(Prefs)); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform { get { return Player.Platform; } }
		/// <summary>Loads the level at the end of this frame.</summary>
		public static void LoadLevel(string name) { Player.pendingLevel = name; }
		/// <summary>Loads the level at the end of the next frame.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Player.pendingAsync = new AsyncOperation { level = name, readyFrame = Player.frame + 1 };
			return Player.pendingAsync;
		}
		public static void Quit() { Player.Quit(); }
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return Player.keysUp.Contains(key); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Player.DeviceId; } }
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		internal HttpContent Content() { return new FormUrlEncodedContent(fields); }
	}

	/// <summary>An HTTP request; a coroutine that yields it resumes once it is done.</summary>
	public class WWW
	{
		/// <summary>
		/// Requests give up after 15 seconds, a limit Unity's WWW does not set, and the exception's
		/// message then lands in error.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		readonly System.Threading.Tasks.Task task;
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public bool isDone { get { return task.IsCompleted; } }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Send(form.Content());
		}
		async System.Threading.Tasks.Task Send(HttpContent content)
		{
			try
			{
				HttpResponseMessage reply = await client.PostAsync(url, content);
				bytes = await reply.Content.ReadAsByteArrayAsync();
				if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}
		internal void Wait() { task.Wait(); }
	}

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; Record("<init>", args); }
		protected void Record(string method, object[] args)
		{
			Player.JavaCalls.Add(className + "." + method + "(" + string.Join(", ", (args ?? new object[0]).Select(a => Convert.ToString(a))) + ")");
		}
		public void Call(string methodName, params object[] args) { Record(methodName, args); }
		/// <summary>
		/// No Java runs, since the call is only recorded and default(T) is returned, whereas Unity
		/// returns the Java method's result.
		/// </summary>
		public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return default(T); }
		/// <summary>Records the call; the push plugin's InitGCM answers, as that plugin does, with a new registration id sent to GCMManager.</summary>
		public void CallStatic(string methodName, params object[] args)
		{
			Record(methodName, args);
			if (methodName == "InitGCM")
			{
				string id = "gcm-" + Guid.NewGuid().ToString("N");
				Player.Later(() => { GameObject target = GameObject.Find("GCMManager"); if (target != null) target.SendMessage("RegisterGCM", id); });
			}
		}
		public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args); return default(T); }
		public T GetStatic<T>(string fieldName)
		{
			Record(fieldName, null);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
		}
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { Player.JavaCalls.Add("AndroidJNI.AttachCurrentThread()"); return 0; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1f;
	}
	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only sets the flag, so isPlaying stays true until Stop, whereas in Unity it turns false
		/// once a clip that does not loop has ended.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}
}
