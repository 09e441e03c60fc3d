// Stand-in for Unity's player loop: the scene table, frames on a simulated clock with a fixed step,
// the life-cycle calls, coroutines, Invoke, destruction, scene loads, and the hooks a host uses
// (keys, pause, quit, serialized fields, the log).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Player keeps every GameObject in one list and runs behaviours through reflection by method
	/// name; a host registers scenes with AddScene, loads one with Start, then advances time with
	/// Run or RunUntil, each step being one call of Frame.
	/// </summary>
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal double resumeAt;
		internal bool done;
	}

	public static class Player
	{
		/// <summary>
		/// Each Frame advances the simulated clock by exactly this step, whatever the wall-clock
		/// time; Unity's frames take as long as they really take.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
		static readonly List<Tuple<Object, double>> doomed = new List<Tuple<Object, double>>();
		static readonly List<Action> nextFrame = new List<Action>();
		static List<Behaviour> building;
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingAsync;
		internal static double now;
		internal static int frame;

		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> JavaCalls = new List<string>();
		public static bool HasQuit { get; internal set; }
		public static string DeviceId = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID") ?? "device-1";
		public static RuntimePlatform Platform = RuntimePlatform.Android;
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Loads the first scene, as the player does at launch.</summary>
		public static void Start(string scene) { LoadScene(scene); }

		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) if (!go.destroyed) DestroyNow(go);
			objects.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); nextFrame.Clear();
			pressed.Clear(); keysUp.Clear(); Log.Clear(); Errors.Clear(); JavaCalls.Clear();
			pendingLevel = null; pendingAsync = null; now = 0; frame = 0; HasQuit = false;
			Application.loadedLevelName = ""; Random.Seed(1);
		}

		public static void PressKey(KeyCode key) { pressed.Add(key); }
		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }
		public static void Quit()
		{
			if (HasQuit) return;
			Broadcast("OnApplicationQuit", null);
			HasQuit = true;
		}
		static void Broadcast(string message, object value)
		{
			foreach (GameObject go in Objects.Where(g => g.activeInHierarchy).ToList())
				foreach (Component c in go.components.ToList())
					if (c is MonoBehaviour && !c.destroyed) Call(c, message, value, value != null);
		}

		public static void Run(float seconds) { RunUntil(() => false, seconds); }
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			double end = now + maxSeconds;
			while (!condition())
			{
				if (now >= end - 1e-9 || HasQuit) return false;
				Frame();
			}
			return true;
		}

		/// <summary>One frame: Start, Update, coroutines, Invoke, LateUpdate, destruction, then a pending scene load.</summary>
		public static void Frame()
		{
			frame++;
			now += FrameTime;
			keysUp.Clear(); keysUp.UnionWith(pressed); pressed.Clear();
			foreach (Action a in nextFrame.ToList()) { nextFrame.Remove(a); Guard(a); }
			List<Behaviour> live = LiveBehaviours();
			foreach (Behaviour b in live)
				if (!b.started && b.live && !b.destroyed) { b.started = true; Call(b, "Start", null, false); }
			foreach (Behaviour b in live) if (b.live && !b.destroyed) Call(b, "Update", null, false);
			foreach (Coroutine c in coroutines.ToList()) if (!c.done && Ready(c)) Step(c);
			foreach (var inv in invokes.Where(i => i.Item3 <= now + 1e-9).ToList())
			{
				invokes.RemoveAll(i => ReferenceEquals(i, inv));
				if (inv.Item1 == null) continue;
				Call(inv.Item1, inv.Item2, null, false);
			}
			foreach (Behaviour b in live) if (b.live && !b.destroyed) Call(b, "LateUpdate", null, false);
			foreach (var d in doomed.Where(d => d.Item2 <= now + 1e-9).ToList()) { doomed.RemoveAll(x => ReferenceEquals(x, d)); if (!d.Item1.destroyed) DestroyNow(d.Item1); }
			if (pendingAsync != null && !pendingAsync.isDone && pendingAsync.readyFrame <= frame) { pendingLevel = pendingAsync.level; pendingAsync.isDone = true; pendingAsync = null; }
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level); }
		}

		static List<Behaviour> LiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects.ToList())
				if (!go.destroyed && go.activeInHierarchy) list.AddRange(go.components.OfType<Behaviour>().Where(b => b.live));
			return list;
		}

		internal static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			foreach (GameObject go in objects.ToList())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			objects.RemoveAll(o => o.destroyed);
			Application.loadedLevelName = name;
			building = new List<Behaviour>();
			try { Guard(build); }
			finally
			{
				List<Behaviour> created = building;
				building = null;
				foreach (Behaviour b in created) if (!b.destroyed && !b.awoken && b.gameObject.activeInHierarchy) Wake(b);
			}
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void Added(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			if (building != null) building.Add(b);
			else if (c.gameObject.activeInHierarchy) Wake(b);
		}
		static void Wake(Behaviour b)
		{
			b.awoken = true;
			Call(b, "Awake", null, false);
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) SetLive(b, true);
		}
		internal static void SetLive(Behaviour b, bool on)
		{
			if (b.live == on) return;
			b.live = on;
			Call(b, on ? "OnEnable" : "OnDisable", null, false);
		}
		/// <summary>Called when an object's place in the active hierarchy changes.</summary>
		internal static void Activate(GameObject go, bool on)
		{
			if (building != null) return;
			foreach (Component c in go.components.ToList())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (on && !b.awoken) Wake(b);
				else if (b.awoken && b.enabled) SetLive(b, on);
				if (!on) StopCoroutines(b as MonoBehaviour, x => true);
			}
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf) Activate(child.gameObject, on);
		}

		internal static void ScheduleDestroy(Object obj, float t) { doomed.Add(Tuple.Create(obj, now + t)); }
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyNow(c);
				if (go.transform.parent != null) go.transform.parent.children.RemoveAll(c => ReferenceEquals(c, go.transform));
				go.destroyed = true;
				return;
			}
			Behaviour b = obj as Behaviour;
			if (b != null)
			{
				if (b.live) SetLive(b, false);
				if (b.awoken) Call(b, "OnDestroy", null, false);
				StopCoroutines(b as MonoBehaviour, x => true);
				invokes.RemoveAll(i => i.Item1 == b);
			}
			obj.destroyed = true;
			// Unity refuses to destroy a Transform and logs an error; here the Transform is marked
			// destroyed but left in its object's component list.
			if (obj is Component && !(obj is Transform)) ((Component)obj).go.components.RemoveAll(c => ReferenceEquals(c, obj));
		}

		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			// Only position and scale are copied; Unity's Instantiate also copies the rotation,
			// which stays zero here.
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			if (!source.activeSelf) copy.SetActive(false);
			foreach (Component c in source.components.Skip(1))
			{
				// A member-wise copy: fields holding lists, arrays or other reference types end up
				// shared by the original and the copy, where Unity copies serialized fields by
				// value.
				Component cc = (Component)c.ShallowCopy();
				cc.go = copy;
				Behaviour b = cc as Behaviour;
				if (b != null) { b.awoken = b.started = b.live = false; if (building != null) building.Add(b); }
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children.ToList()) Clone(child.gameObject, copy.transform, map);
			// Without a given parent the copy joins the source's parent; Unity's Instantiate
			// without a parent puts the copy at the scene root.
			copy.transform.SetParent(parent ?? source.transform.parent, false);
			return copy;
		}
		/// <summary>Points a copy's references to objects inside the copied tree at their copies.</summary>
		internal static void Remap(Dictionary<Object, Object> map)
		{
			// Only fields typed as a single Object on MonoBehaviour copies are remapped; Unity
			// also remaps references held in arrays and lists.
			foreach (Object o in map.Values.Where(v => v is MonoBehaviour).ToList())
				for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object v = f.GetValue(o) as Object;
						Object mapped;
						if (!ReferenceEquals(v, null) && map.TryGetValue(v, out mapped)) f.SetValue(o, mapped);
					}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); c.done = true; return c; }
			coroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			if (ReferenceEquals(owner, null)) return;
			foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner) && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
		}
		static bool Ready(Coroutine c)
		{
			object w = c.waitFor;
			if (w is WaitForSeconds) return now + 1e-9 >= c.resumeAt;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}
		static void Step(Coroutine c)
		{
			if (c.owner.destroyed) { c.done = true; coroutines.Remove(c); return; }
			bool more = false;
			Guard(() => { more = c.routine.MoveNext(); return null; });
			if (!more || c.done) { c.done = true; coroutines.Remove(c); return; }
			object w = c.routine.Current;
			if (w is WWW) ((WWW)w).Wait();
			if (w is IEnumerator) w = StartCoroutine(c.owner, (IEnumerator)w);
			if (w is WaitForSeconds) c.resumeAt = now + ((WaitForSeconds)w).seconds;
			c.waitFor = w;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time) { invokes.Add(Tuple.Create(owner, method, now + time)); }
		internal static void Later(Action action) { nextFrame.Add(action); }

		internal static MethodInfo FindMethod(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				if (m != null) return m;
			}
			return null;
		}
		/// <summary>Calls a method by name, private ones too, as SendMessage and Invoke do. False when there is none.</summary>
		internal static bool Call(object target, string name, object value, bool hasValue)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			if (hasValue && m.GetParameters().Length == 0)
			{
				MethodInfo one = null;
				for (Type t = target.GetType(); one == null && t != null; t = t.BaseType)
					one = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 1);
				if (one != null) m = one;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			object result = Guard(() => m.Invoke(target, args));
			if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			return true;
		}
		static object Guard(Func<object> f)
		{
			try { return f(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Debug.LogException(inner);
				return null;
			}
		}
		static void Guard(Action a) { Guard(() => { a(); return null; }); }

		/// <summary>Sets a serialized field by name, public or private, as the scene loader does.</summary>
		public static void SetField(object target, string fieldName, object value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f == null) continue;
				if (value != null && !f.FieldType.IsInstanceOfType(value) && value is IConvertible && !f.FieldType.IsEnum)
					value = Convert.ChangeType(value, f.FieldType);
				f.SetValue(target, value);
				return;
			}
			throw new MissingFieldException(target.GetType().Name, fieldName);
		}
	}
}
