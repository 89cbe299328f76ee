// Stand-in for Unity's engine: the frame loop, its clock, Destroy, Invoke, coroutines and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Engine
	{
		class Invocation { public MonoBehaviour target; public string method; public float time; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Animation> animations = new List<Animation>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyAtEnd = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> destroyLater = new List<KeyValuePair<Object, float>>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static int buildDepth, assetDepth;

		internal static float time, deltaTime, realtime, timeScale = 1f;
		internal static int frameCount;
		internal static string pendingLevel;

		internal static bool BuildingAsset { get { return assetDepth > 0; } }

		internal static void Register(GameObject go)
		{
			if (!go.m_IsAsset) objects.Add(go);
		}

		internal static List<GameObject> SceneObjects()
		{
			objects.RemoveAll(delegate (GameObject g) { return g.m_Destroyed; });
			return new List<GameObject>(objects);
		}

		internal static void Added(Component c)
		{
			if (c.gameObject.m_IsAsset) return;
			Animation anim = c as Animation;
			if (anim != null) animations.Add(anim);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			if (buildDepth > 0) pendingAwake.Add(mb);
			else if (mb.gameObject.m_Active) AwakeNow(mb);
		}

		static void AwakeNow(MonoBehaviour mb)
		{
			if (mb.m_Awoken || mb.m_Destroyed) return;
			mb.m_Awoken = true;
			Messages.Call(mb, "Awake");
			if (mb.m_Enabled && mb.gameObject.m_Active && !mb.m_Destroyed && !mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = true;
				Messages.Call(mb, "OnEnable");
			}
		}

		internal static void Activate(MonoBehaviour mb)
		{
			if (mb.gameObject.m_IsAsset || (buildDepth > 0 && !mb.m_Awoken)) return;
			if (!mb.m_Awoken) { AwakeNow(mb); return; }
			if (mb.m_Enabled && !mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = true;
				Messages.Call(mb, "OnEnable");
			}
		}

		internal static void Deactivate(MonoBehaviour mb)
		{
			if (mb.gameObject.m_IsAsset) return;
			coroutines.RemoveAll(delegate (Coroutine co) { return co.m_Owner == mb; });
			if (!mb.m_OnEnableCalled) return;
			mb.m_OnEnableCalled = false;
			Messages.Call(mb, "OnDisable");
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.gameObject.m_IsAsset || !mb.m_Awoken || !mb.gameObject.m_Active) return;
			if (mb.m_Enabled) Activate(mb);
			else if (mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				Messages.Call(mb, "OnDisable");
			}
		}

		internal static void BeginBuild() { buildDepth++; }

		internal static void EndBuild()
		{
			if (--buildDepth > 0) return;
			List<MonoBehaviour> pending = new List<MonoBehaviour>(pendingAwake);
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in pending)
				if (!mb.m_Destroyed && mb.gameObject.m_Active) AwakeNow(mb);
		}

		internal static void BeginAsset() { assetDepth++; }
		internal static void EndAsset() { assetDepth--; }

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Awoken && mb.m_Enabled && mb.gameObject.m_Active;
		}

		internal static void Frame()
		{
			frameCount++;
			// Real time grows by the host's frame time, not by the wall clock as in Unity.
			realtime += Host.FrameTime;
			deltaTime = Host.FrameTime * timeScale;
			time += deltaTime;
			Input.BeginFrame();

			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour mb in all)
				if (Runs(mb) && !mb.m_Started)
				{
					mb.m_Started = true;
					Messages.Call(mb, "Start");
				}
			// FixedUpdate runs once per frame here, where Unity runs it as many times as
			// fixedDeltaTime steps fit into the frame, zero included.
			Phase(all, "FixedUpdate");
			Phase(all, "Update");
			RunInvokes();
			RunCoroutines();
			foreach (Animation anim in animations.ToArray())
			{
				if (anim.m_Destroyed) { animations.Remove(anim); continue; }
				if (anim.enabled && anim.gameObject.m_Active) anim.Advance(deltaTime);
			}
			Phase(behaviours.ToArray(), "LateUpdate");
			EndOfFrame();
		}

		static void Phase(MonoBehaviour[] all, string message)
		{
			foreach (MonoBehaviour mb in all)
				if (Runs(mb) && mb.m_Started) Messages.Call(mb, message);
		}

		static void EndOfFrame()
		{
			for (int i = 0; i < destroyLater.Count; i++)
				if (destroyLater[i].Value <= time)
				{
					destroyAtEnd.Add(destroyLater[i].Key);
					destroyLater.RemoveAt(i--);
				}
			while (destroyAtEnd.Count > 0)
			{
				Object obj = destroyAtEnd[0];
				destroyAtEnd.RemoveAt(0);
				DestroyNow(obj);
			}
			behaviours.RemoveAll(delegate (MonoBehaviour mb) { return mb.m_Destroyed; });
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevelNow(level);
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (!obj) return;
			if (delay > 0f) destroyLater.Add(new KeyValuePair<Object, float>(obj, time + delay));
			else if (!destroyAtEnd.Contains(obj)) destroyAtEnd.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_Components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Messages.Call(mb, "OnDisable"); }
					}
				foreach (GameObject g in tree)
					foreach (Component c in g.m_Components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.m_Awoken && !mb.m_Destroyed) Messages.Call(mb, "OnDestroy");
					}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components) c.m_Destroyed = true;
					g.m_Destroyed = true;
				}
				if (go.transform.parent != null) go.transform.SetParentLocal(null);
			}
			else if (component != null)
			{
				// A Transform is skipped silently; Unity logs an error when asked to destroy one.
				if (component is Transform) return;
				MonoBehaviour mb = component as MonoBehaviour;
				if (mb != null && mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Messages.Call(mb, "OnDisable"); }
				if (mb != null && mb.m_Awoken) Messages.Call(mb, "OnDestroy");
				component.m_Destroyed = true;
				component.gameObject.m_Components.Remove(component);
			}
			else obj.m_Destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.m_Children) Collect(child.gameObject, tree);
		}

		// Invoke runs on scaled time, after Update, as in Unity.
		internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
		{
			Invocation inv = new Invocation();
			inv.target = mb;
			inv.method = method;
			inv.time = time + delay;
			invokes.Add(inv);
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(delegate (Invocation i) { return i.target == mb && (method == null || i.method == method); });
		}

		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			return invokes.Exists(delegate (Invocation i) { return i.target == mb && i.method == method; });
		}

		static void RunInvokes()
		{
			List<Invocation> due = invokes.FindAll(delegate (Invocation i) { return i.time <= time; });
			due.Sort(delegate (Invocation a, Invocation b) { return a.time.CompareTo(b.time); });
			foreach (Invocation inv in due)
			{
				if (!invokes.Remove(inv) || !inv.target) continue;
				if (!Messages.Call(inv.target, inv.method))
					Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			if (Step(co)) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			coroutines.RemoveAll(delegate (Coroutine co) { return co.m_Owner == owner; });
		}

		// Runs a coroutine to its next yield; false once it has ended.
		static bool Step(Coroutine co)
		{
			try
			{
				if (!co.m_Routine.MoveNext()) { co.m_Done = true; return false; }
			}
			catch (Exception e)
			{
				co.m_Done = true;
				Messages.Report(e, co.m_Owner.GetType().Name + " coroutine");
				return false;
			}
			object current = co.m_Routine.Current;
			WaitForSeconds wait = current as WaitForSeconds;
			if (wait != null) co.m_Wait = time + wait.m_Seconds;
			else if (current is Coroutine) co.m_Wait = current;
			else co.m_Wait = frameCount + 1;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.m_Owner || !co.m_Owner.gameObject.m_Active) { coroutines.Remove(co); continue; }
				bool ready;
				if (co.m_Wait is float) ready = time >= (float)co.m_Wait;
				else if (co.m_Wait is Coroutine) ready = ((Coroutine)co.m_Wait).m_Done;
				else ready = frameCount >= (int)co.m_Wait;
				if (ready && !Step(co)) coroutines.Remove(co);
			}
		}

		internal static void LoadLevelNow(string level)
		{
			int index = Host.SceneIndex(level);
			Console.WriteLine("[scene] loading " + level);
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null && !go.m_Persistent) DestroyNow(go);
			behaviours.RemoveAll(delegate (MonoBehaviour mb) { return mb.m_Destroyed; });
			Application.m_LoadedLevelName = level;
			Application.m_LoadedLevel = index;
			Action build = Host.SceneBuilder(level);
			if (build == null) Console.WriteLine("[scene] " + level + " has no builder here: it loads empty");
			else Host.Build(build);
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_Awoken) Messages.Send(mb, "OnLevelWasLoaded", index);
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_Awoken) Messages.Call(mb, "OnApplicationQuit");
		}

		internal static void Reset()
		{
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			animations.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroyAtEnd.Clear();
			destroyLater.Clear();
			pendingAwake.Clear();
			buildDepth = assetDepth = 0;
			time = deltaTime = realtime = 0f;
			timeScale = 1f;
			frameCount = 0;
			pendingLevel = null;
			Application.m_LoadedLevelName = "";
			Application.m_LoadedLevel = -1;
		}
	}
}
