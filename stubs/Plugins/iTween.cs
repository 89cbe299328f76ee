// Stands in for iTween 2.0, the tweening plug-in: MoveTo, ScaleTo, ScaleFrom, RotateTo and FadeTo add
// one iTween component to the target, which copies its Hashtable, moves the value over "time" on the
// clock (real time with "ignoretimescale"), sends "onupdate" each frame and "oncomplete" at the end to
// "oncompletetarget" (else the target) with "oncompleteparams", the way SendMessage does. pingPong and
// loop run until Stop. With no "time" a tween takes 1 second, with no "easetype" it eases out (expo).
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class iTween : MonoBehaviour
{
	// In this order, so that a value set in the inspector keeps its meaning.
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		linear, spring, bounce,
		easeInBack, easeOutBack, easeInOutBack,
		elastic, punch
	}

	public enum LoopType { none, loop, pingPong }

	// The table of each running tween, with its "target".
	public static ArrayList tweens = new ArrayList();

	private static List<iTween> running = new List<iTween>();

	private enum Kind { Move, Scale, Rotate, Fade }

	private Hashtable args;
	private GameObject target;
	private Kind kind;
	private float time;
	private EaseType ease;
	private LoopType loop;
	private bool realTime;
	private bool local;
	private float elapsed;
	private float lastRealTime;
	private bool reverse;
	private bool stopped;
	private Vector3 from;
	private Vector3 to;
	private GUITexture[] fadeTextures;
	private GUIText[] fadeTexts;
	private Renderer[] fadeRenderers;
	private float[] fadeFrom;

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move, false);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale, false);
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale, true);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate, false);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Fade, false);
	}

	// Ends every tween on the object at once, with no further callback.
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in running.ToArray())
		{
			if (ReferenceEquals(tween.target, target))
				tween.End();
		}
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.Begin(target, new Hashtable(args), kind, from);
	}

	private void Begin(GameObject go, Hashtable table, Kind tweenKind, bool backFrom)
	{
		target = go;
		args = table;
		kind = tweenKind;
		args["target"] = go;
		tweens.Add(args);
		running.Add(this);
		time = args.Contains("time") ? ToFloat(args["time"]) : 1f;
		ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		local = args.Contains("islocal") && (bool)args["islocal"];
		lastRealTime = Time.realtimeSinceStartup;

		if (kind == Kind.Move)
		{
			from = local ? transform.localPosition : transform.position;
			to = (Vector3)args["position"];
		}
		else if (kind == Kind.Scale)
		{
			from = transform.localScale;
			to = (Vector3)args["scale"];
			if (backFrom)
			{
				Vector3 start = to;
				to = from;
				from = start;
				transform.localScale = from;
			}
		}
		else if (kind == Kind.Rotate)
		{
			// Only the axes given change, each by the shortest way round.
			from = local ? transform.localEulerAngles : transform.eulerAngles;
			to = from;
			if (args.Contains("x")) to.x = from.x + ShortestAngle(from.x, ToFloat(args["x"]));
			if (args.Contains("y")) to.y = from.y + ShortestAngle(from.y, ToFloat(args["y"]));
			if (args.Contains("z")) to.z = from.z + ShortestAngle(from.z, ToFloat(args["z"]));
		}
		else
		{
			// Only the alpha changes, of the object and its children, each from its own start.
			to.x = ToFloat(args["alpha"]);
			fadeTextures = GetComponentsInChildren<GUITexture>();
			fadeTexts = GetComponentsInChildren<GUIText>();
			fadeRenderers = GetComponentsInChildren<Renderer>();
			List<float> starts = new List<float>();
			foreach (GUITexture texture in fadeTextures) starts.Add(texture.color.a);
			foreach (GUIText text in fadeTexts) starts.Add(text.material.color.a);
			foreach (Renderer item in fadeRenderers) starts.Add(item.material.color.a);
			fadeFrom = starts.ToArray();
		}
	}

	void Update()
	{
		if (stopped)
			return;
		float now = Time.realtimeSinceStartup;
		elapsed += realTime ? now - lastRealTime : Time.deltaTime;
		lastRealTime = now;
		float percent = time > 0f ? Math.Clamp(elapsed / time, 0f, 1f) : 1f;
		Apply(Ease(reverse ? 1f - percent : percent));
		Send("onupdate");
		if (stopped || percent < 1f)
			return;
		if (loop != LoopType.none)
		{
			elapsed = 0f;
			if (loop == LoopType.pingPong)
				reverse = !reverse;
			return;
		}
		End();
		Send("oncomplete");
	}

	void OnDestroy()
	{
		tweens.Remove(args);
		running.Remove(this);
	}

	private void End()
	{
		stopped = true;
		tweens.Remove(args);
		running.Remove(this);
		Destroy(this);
	}

	private void Apply(float eased)
	{
		Vector3 value = from + (to - from) * eased;
		if (kind == Kind.Move)
		{
			if (local) transform.localPosition = value;
			else transform.position = value;
		}
		else if (kind == Kind.Scale)
			transform.localScale = value;
		else if (kind == Kind.Rotate)
		{
			if (local) transform.localEulerAngles = value;
			else transform.eulerAngles = value;
		}
		else
		{
			int i = 0;
			foreach (GUITexture texture in fadeTextures)
			{
				Color color = texture.color;
				color.a = FadeAlpha(i++, eased);
				texture.color = color;
			}
			foreach (GUIText text in fadeTexts)
			{
				Color color = text.material.color;
				color.a = FadeAlpha(i++, eased);
				text.material.color = color;
			}
			foreach (Renderer item in fadeRenderers)
			{
				Color color = item.material.color;
				color.a = FadeAlpha(i++, eased);
				item.material.color = color;
			}
		}
	}

	private float FadeAlpha(int i, float eased)
	{
		return fadeFrom[i] + (to.x - fadeFrom[i]) * eased;
	}

	// Sends a callback the way SendMessage does: a method with no parameter is called as well.
	private void Send(string key)
	{
		if (!args.Contains(key))
			return;
		GameObject receiver = args.Contains(key + "target") ? (GameObject)args[key + "target"] : target;
		if (receiver != null)
			receiver.SendMessage((string)args[key], args[key + "params"], SendMessageOptions.DontRequireReceiver);
	}

	// The eased share of the way at t in [0, 1]; it may leave [0, 1] (back, spring, elastic, punch).
	private float Ease(float t)
	{
		int e = (int)ease;
		if (e <= (int)EaseType.easeInOutCirc || ease == EaseType.easeInBack || ease == EaseType.easeOutBack || ease == EaseType.easeInOutBack)
		{
			int curve = e <= (int)EaseType.easeInOutCirc ? e / 3 : 7;
			int mode = e <= (int)EaseType.easeInOutCirc ? e % 3 : e - (int)EaseType.easeInBack;
			if (mode == 0) return EaseIn(curve, t);
			if (mode == 1) return 1f - EaseIn(curve, 1f - t);
			return t < 0.5f ? EaseIn(curve, 2f * t) / 2f : 1f - EaseIn(curve, 2f - 2f * t) / 2f;
		}
		if (ease == EaseType.spring)
			return (MathF.Sin(t * MathF.PI * (0.2f + 2.5f * t * t * t)) * MathF.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
		if (ease == EaseType.bounce)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
		if (ease == EaseType.elastic)
			return t <= 0f || t >= 1f ? t : MathF.Pow(2f, -10f * t) * MathF.Sin((t - 0.075f) * 2f * MathF.PI / 0.3f) + 1f;
		if (ease == EaseType.punch)
			return t <= 0f || t >= 1f ? 0f : MathF.Pow(2f, -10f * t) * MathF.Sin(t * 2f * MathF.PI / 0.3f);
		return t;
	}

	// The ease-in curves: 0 quad, 1 cubic, 2 quart, 3 quint, 4 sine, 5 expo, 6 circ, 7 back.
	private static float EaseIn(int curve, float t)
	{
		if (curve == 4) return 1f - MathF.Cos(t * MathF.PI / 2f);
		if (curve == 5) return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
		if (curve == 6) return 1f - MathF.Sqrt(1f - t * t);
		if (curve == 7) return t * t * (2.70158f * t - 1.70158f);
		return MathF.Pow(t, curve + 2);
	}

	private static float ShortestAngle(float from, float to)
	{
		return ((to - from) % 360f + 540f) % 360f - 180f;
	}

	private static float ToFloat(object value)
	{
		return Convert.ToSingle(value);
	}
}
