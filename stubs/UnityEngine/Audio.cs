// Stand-in for the engine (UnityEngine): audio sources and clips — timed by the Frame hook, nothing is heard.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Settable in the stand-in only, for placeholder clips.
		public float length = 1f;

		// Length from a plain WAV header (data size / byte rate); 1 s when it cannot be read.
		internal static AudioClip FromWav(string name, byte[] b)
		{
			var clip = new AudioClip { name = name };
			int rate = 0;
			for (int i = 12; i + 8 <= b.Length && b.Length >= 12;)
			{
				string id = System.Text.Encoding.ASCII.GetString(b, i, 4);
				int size = BitConverter.ToInt32(b, i + 4);
				if (id == "fmt " && i + 20 <= b.Length) rate = BitConverter.ToInt32(b, i + 16);
				if (id == "data") { if (rate > 0) clip.length = size / (float)rate; break; }
				if (size < 0) break;
				i += 8 + size + (size & 1);
			}
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		float left, oneShotLeft;

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		// Stand-in only: what PlayOneShot was last asked to play, so a host can observe it.
		public AudioClip lastOneShot;
		public float lastOneShotVolume;

		public bool isPlaying => left > 0f || oneShotLeft > 0f;

		public void Play() { left = clip != null ? Math.Max(clip.length, 1e-4f) : 0f; }
		public void Stop() { left = oneShotLeft = 0f; }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			lastOneShot = clip;
			lastOneShotVolume = volumeScale;
			if (clip != null) oneShotLeft = Math.Max(oneShotLeft, Math.Max(clip.length, 1e-4f));
		}

		internal static void Tick(float dt)
		{
			foreach (GameObject go in Engine.AllObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (AudioSource a in go.GetComponents<AudioSource>())
				{
					if (!a.enabled) continue;
					a.oneShotLeft = Math.Max(0f, a.oneShotLeft - dt);
					if (a.left > 0f && (a.left -= dt) <= 0f) a.left = a.loop && a.clip != null ? a.left + a.clip.length : 0f;
				}
			}
		}
	}
}
