// Stand-in for Unity's engine: audio sources and clips. Nothing is heard: a played sound counts as
// playing until its clip's length has passed on the real-time clock (audio ignores Time.timeScale).
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object
	{
		readonly float m_Length;

		// Host side: a silent placeholder clip of the given length in seconds.
		public AudioClip(string name, float length)
		{
			this.name = name;
			m_Length = length;
		}

		public float length { get { return m_Length; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public int priority = 128;
		public float pan;
		public float panLevel = 1f;
		public float spread;
		public float dopplerLevel = 1f;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode;
		bool m_Playing;
		float m_StartedAt, m_Offset;

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || clip == null) return false;
				if (loop) return true;
				return m_Offset + (Engine.realtime - m_StartedAt) * Mathf.Abs(pitch) < clip.length;
			}
		}

		public float time
		{
			get
			{
				if (!isPlaying) return m_Offset;
				float t = m_Offset + (Engine.realtime - m_StartedAt) * Mathf.Abs(pitch);
				return clip != null && clip.length > 0 ? t % clip.length : t;
			}
			set { m_Offset = value; m_StartedAt = Engine.realtime; }
		}

		// Like Unity, a source on an inactive object does not play.
		public void Play()
		{
			if (!gameObject.active) return;
			if (m_Playing && !isPlaying) m_Offset = 0f;
			m_Playing = true;
			m_StartedAt = Engine.realtime;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Offset = 0f;
		}

		public void PlayOneShot(AudioClip oneShot) { }

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			base.CopyFrom(source, cloner);
			m_Playing = false;
			m_Offset = 0f;
		}
	}
}
