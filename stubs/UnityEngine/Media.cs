// Stand-in for the Unity engine: audio, legacy Animation, particles; they keep state and time but play nothing (plain stand-in, not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Tracks audio, legacy animation and particle state against Time.time without producing any
	/// sound, motion or particles.
	/// </summary>
	public class AudioClip : Object
	{
		internal float mLength;
		public float length { get { return mLength; } }
	}

	/// Plays for the clip's length (or until Stop when looping).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float mStart;
		bool mPlaying;
		public bool isPlaying { get { return mPlaying && clip != null && (loop || Time.time - mStart < clip.length); } }
		public void Play() { mPlaying = true; mStart = Time.time; }
		public void Stop() { mPlaying = false; }
		/// <summary>
		/// Does nothing in this stub and leaves isPlaying unchanged, while Unity plays the clip
		/// once at the given volume scale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AudioListener : Behaviour { }

	public class AnimationClip : Object
	{
		internal float mLength;
		public float length { get { return mLength; } }
	}

	/// A clip's play state: its time runs from when it was played, and it stops after the clip's length.
	public class AnimationState
	{
		internal string mName;
		internal AnimationClip mClip;
		internal float mStartTime, mStoppedTime;
		internal bool mPlaying;
		public float speed = 1f;
		public bool enabled
		{
			get { return Running; }
			set { if (value && !Running) { mPlaying = true; mStartTime = Time.time - (speed != 0f ? mStoppedTime / speed : 0f); } else if (!value) { mStoppedTime = time; mPlaying = false; } }
		}
		public float time
		{
			get { return Running ? (Time.time - mStartTime) * speed : mStoppedTime; }
			set { mStoppedTime = value; mStartTime = Time.time - (speed != 0f ? value / speed : 0f); }
		}
		internal bool Running
		{
			get
			{
				if (mPlaying && (Time.time - mStartTime) * Math.Abs(speed) >= mClip.length) { mPlaying = false; mStoppedTime = mClip.length; }
				return mPlaying;
			}
		}
	}

	/// Legacy animation: its clips are `clip` and the serialized list m_Animations (a view may set it); Play/CrossFade start a clip.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		AnimationClip[] m_Animations = new AnimationClip[0];
		List<AnimationState> mStates;

		List<AnimationState> States
		{
			get
			{
				if (mStates != null) return mStates;
				mStates = new List<AnimationState>();
				List<AnimationClip> clips = new List<AnimationClip>(m_Animations);
				if (clip != null && !clips.Contains(clip)) clips.Insert(0, clip);
				foreach (AnimationClip c in clips)
					if (c != null && Find(c.name) == null) mStates.Add(new AnimationState { mName = c.name, mClip = c });
				return mStates;
			}
		}
		AnimationState Find(string name)
		{
			foreach (AnimationState s in States) if (s.mName == name) return s;
			return null;
		}

		public AnimationState this[string name] { get { return Find(name); } }
		public AnimationClip GetClip(string name) { AnimationState s = Find(name); return s != null ? s.mClip : null; }
		public int GetClipCount() { return States.Count; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			AnimationState s = Find(animation);
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in States) o.mPlaying = false;
			s.mPlaying = true;
			s.mStartTime = Time.time;
			return true;
		}
		/// <summary>
		/// Switches at once and ignores fadeLength, where Unity blends over that many seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { foreach (AnimationState s in States) s.mPlaying = false; }
		/// <summary>
		/// Empty here; Unity applies the current animation state to the object.
		/// </summary>
		public void Sample() { }
		public bool IsPlaying(string name) { AnimationState s = Find(name); return s != null && s.Running; }
		public bool isPlaying { get { foreach (AnimationState s in States) if (s.Running) return true; return false; } }
		internal override void OnCloned() { mStates = null; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		/// <summary>
		/// Always 0 here, and IsAlive always false, while Unity reports live particles.
		/// </summary>
		public int particleCount { get { return 0; } }
		public bool IsAlive() { return false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public int particleCount { get { return 0; } }
	}
}
