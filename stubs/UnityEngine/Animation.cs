// Stand-in for Unity's engine: the legacy Animation component. Nothing moves: a played clip runs on
// the scaled clock for its length, and a WrapMode.Once clip then stops and rewinds, as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		readonly float m_Length;
		public WrapMode wrapMode;

		// Host side: a placeholder clip of the given length in seconds.
		public AnimationClip(string name, float length)
		{
			this.name = name;
			m_Length = length;
		}

		public float length { get { return m_Length; } }
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float time;
		public float speed = 1f;
		public int layer;
		public float weight;
		public bool enabled;
		public WrapMode wrapMode;

		public float length { get { return clip.length; } }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		internal bool StopsAtEnd
		{
			get { WrapMode mode = wrapMode == WrapMode.Default ? clip.wrapMode : wrapMode; return mode == WrapMode.Once || mode == WrapMode.Default; }
		}
	}

	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		WrapMode m_WrapMode;

		public AnimationClip clip;
		public bool playAutomatically = true;

		public WrapMode wrapMode
		{
			get { return m_WrapMode; }
			set { m_WrapMode = value; foreach (AnimationState s in states) s.wrapMode = value; }
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.name == name) return s;
				return null;
			}
		}

		public void AddClip(AnimationClip newClip, string newName)
		{
			AnimationState state = this[newName];
			if (state == null)
			{
				state = new AnimationState();
				state.name = newName;
				states.Add(state);
			}
			state.clip = newClip;
			state.wrapMode = m_WrapMode != WrapMode.Default ? m_WrapMode : newClip.wrapMode;
		}

		public int GetClipCount() { return states.Count; }

		public bool isPlaying { get { return states.Exists(delegate (AnimationState s) { return s.enabled; }); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play() { return clip != null && Play(clip.name); }

		// Stops the other clips of its layer; a clip already playing goes on without rewinding.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states)
				if (s != state && s.layer == state.layer) { s.enabled = false; s.time = 0f; }
			if (!state.enabled) state.time = 0f;
			state.enabled = true;
			state.weight = 1f;
			return true;
		}

		/// <summary>
		/// CrossFade does not fade in this stub. It plays the clip at once through Play, and
		/// fadeLength is ignored. In Unity, the weights fade over fadeLength (0.3 seconds when it
		/// is not given).
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }

		/// <summary>
		/// In this stub, the weight jumps to targetWeight at once and fadeLength is ignored. In
		/// Unity, the weight moves towards targetWeight over fadeLength.
		/// </summary>
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState state = this[animation];
			if (state == null) return;
			if (!state.enabled) state.time = 0f;
			state.enabled = true;
			state.weight = targetWeight;
		}

		/// <summary>
		/// This stub does nothing here. In Unity, SyncLayer keeps the clips of the layer playing in
		/// step with one another.
		/// </summary>
		public void SyncLayer(int layer) { }

		public void Stop()
		{
			foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; }
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null) { s.enabled = false; s.time = 0f; }
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += deltaTime * s.speed;
				if (s.StopsAtEnd && s.time >= s.length) { s.enabled = false; s.time = 0f; }
			}
		}

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			Animation a = (Animation)source;
			m_Enabled = a.m_Enabled;
			clip = a.clip;
			playAutomatically = a.playAutomatically;
			m_WrapMode = a.m_WrapMode;
			foreach (AnimationState s in a.states)
			{
				AddClip(s.clip, s.name);
				AnimationState copy = this[s.name];
				copy.speed = s.speed;
				copy.layer = s.layer;
				copy.wrapMode = s.wrapMode;
			}
		}
	}
}
