// The host side of the engine stand-in: no engine type. It holds the objects, runs one frame in the
// engine's order (time, physics, Start and Update, coroutines, visibility, destroys, level load),
// delivers messages by name and builds the scenes that the host registered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30;
		// Builders of the scenes, by the name that Application.LoadLevel takes.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		// Told the name of each scene that has been built.
		public static Action<string> sceneLoaded;
		// Every object there is, in the order made.
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static int loading;
		internal static string pendingLevel;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Forgets every object and restores the engine's starting state.
		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			Physics.touching.Clear();
			Renderer.seen.Clear();
			pendingLevel = null;
			loading = 0;
			Time.Reset();
			Input.Reset();
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray()) if (!go.transform.root.gameObject.kept) Object.Destroy(go);
			DestroyQueued();
			int first = objects.Count;
			loading++;
			scenes[name]();
			loading--;
			foreach (GameObject go in objects.GetRange(first, objects.Count - first)) if (go.transform.parent == null) Wake(go);
			if (sceneLoaded != null) sceneLoaded(name);
		}

		public static void Frame()
		{
			Time.Advance();
			Input.Advance();
			Physics.Step();
			foreach (Component c in Behaviours()) if (!c.started) { c.started = true; Send(c, "Start", null); }
			foreach (Component c in Behaviours()) if (c.started) Send(c, "Update", null);
			foreach (Coroutine co in coroutines.ToArray()) if (co.owner == null) coroutines.Remove(co); else Resume(co);
			Renderer.CheckVisibility();
			DestroyQueued();
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level); }
		}

		static List<Component> Behaviours()
		{
			var list = new List<Component>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.enabled && b.awoken && !b.destroyed) list.Add(b);
				}
			}
			return list;
		}

		// Awake (once) and OnEnable for the components of an object that has become active, and its children.
		internal static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform child in go.transform) Wake(child.gameObject);
		}
		internal static void Wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; Send(c, "Awake", null); }
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled) Send(c, "OnEnable", null);
		}
		internal static void Sleep(GameObject go)
		{
			if (!go.active) return;
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.enabled && b.awoken) Send(c, "OnDisable", null);
			}
			foreach (Transform child in go.transform) Sleep(child.gameObject);
		}

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (obj.destroyed) continue;
				GameObject go = obj as GameObject;
				if (go == null) { DestroyComponent((Component)obj); continue; }
				if (go.activeInHierarchy) Sleep(go);
				DestroyTree(go);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
		}
		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform) DestroyTree(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}
		static void DestroyComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && b.awoken && c.gameObject.activeInHierarchy) Send(c, "OnDisable", null);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		// Calls the method of that name, private ones too, with the value when it takes one; a
		// method that returns IEnumerator is started as a coroutine.
		internal static void Send(Component c, string name, object value)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return;
			object result;
			try
			{
				result = m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				// As the engine does: the error is logged and the frame goes on.
				Debug.Log(e.InnerException);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine);
		}
		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
				}
			}
			return methods[key] = m;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Resume(co);
			return co;
		}
		static void Resume(Coroutine co)
		{
			Coroutine waitingFor = co.routine.Current as Coroutine;
			if (waitingFor != null && !waitingFor.done) return;
			if (!co.routine.MoveNext()) { co.done = true; coroutines.Remove(co); }
		}
	}
}
