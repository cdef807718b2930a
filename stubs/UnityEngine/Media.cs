// Stand-in for the Unity engine: audio, legacy Animation, particles; they keep state and time but play nothing (plain stand-in, not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal float mLength;
		public float length { get { return mLength; } }
		public int samples { get { return (int)(mLength * frequency); } }
		public int frequency = 44100;
		public int channels = 2;
		public bool isReadyToPlay { get { return true; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip c = new AudioClip { frequency = frequency, channels = channels };
			c.name = name;
			c.mLength = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return c;
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true, bypassEffects, ignoreListenerVolume;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, panLevel = 1f, pan, dopplerLevel = 1f;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
		float mStart = float.NegativeInfinity, mPausedAt = -1f;
		bool mPlaying;

		public bool isPlaying
		{
			get
			{
				if (!mPlaying || mPausedAt >= 0f || clip == null) return false;
				return loop || Time.time - mStart < clip.length;
			}
		}
		public float time
		{
			get { float t = (mPausedAt >= 0f ? mPausedAt : Time.time) - mStart; return clip == null || !mPlaying ? 0f : loop && clip.length > 0f ? t % clip.length : Math.Min(t, clip.length); }
			set { mStart = Time.time - value; }
		}
		public void Play() { mPlaying = true; mPausedAt = -1f; mStart = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); mStart += delay; }
		public void Stop() { mPlaying = false; mPausedAt = -1f; }
		public void Pause() { if (mPlaying && mPausedAt < 0f) mPausedAt = Time.time; }
		public void UnPause() { if (mPausedAt >= 0f) { mStart += Time.time - mPausedAt; mPausedAt = -1f; } }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend, Additive }

	public class AnimationEvent
	{
		public string functionName = "", stringParameter = "";
		public float floatParameter, time;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		internal float mLength;
		public float length { get { return mLength; } }
		public float frameRate = 30f;
		public WrapMode wrapMode;
		public bool legacy = true;
		public Bounds localBounds;
		internal readonly List<AnimationEvent> mEvents = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { mEvents.Add(evt); if (evt.time > mLength) mLength = evt.time; }
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			if (curve != null && curve.length > 0) mLength = Math.Max(mLength, curve[curve.length - 1].time);
		}
		public void ClearCurves() { }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	/// Piecewise-linear curve through its keys.
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public WrapMode preWrapMode, postWrapMode;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public int length { get { return keys.Length; } }
		public Keyframe this[int index] { get { return keys[index]; } }
		public int AddKey(float time, float value)
		{
			List<Keyframe> l = new List<Keyframe>(keys) { new Keyframe(time, value) };
			l.Sort((a, b) => a.time.CompareTo(b.time));
			keys = l.ToArray();
			return l.FindIndex(k => k.time == time);
		}
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
				{
					float span = keys[i].time - keys[i - 1].time;
					return span <= 0f ? keys[i].value : Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / span);
				}
			return keys[keys.Length - 1].value;
		}
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) { return Linear(timeStart, valueStart, timeEnd, valueEnd); }
	}

	/// A clip's play state; its time runs from when it was played (read lazily from Time.time).
	public class AnimationState
	{
		internal Animation mOwner;
		internal float mStartTime, mStoppedTime;
		internal bool mPlaying;
		public AnimationClip clip;
		public string name;
		public float speed = 1f, weight;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public bool enabled { get { return mPlaying; } set { if (value && !mPlaying) { mPlaying = true; mStartTime = Time.time; } else if (!value) mPlaying = false; } }
		public float length { get { return clip != null ? clip.length : 0f; } }
		WrapMode Wrap { get { return wrapMode != WrapMode.Default ? wrapMode : mOwner != null ? mOwner.wrapMode : WrapMode.Once; } }
		internal bool Running
		{
			get
			{
				if (!mPlaying) return false;
				WrapMode w = Wrap;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
				if ((Time.time - mStartTime) * Math.Abs(speed) >= length) { mPlaying = false; mStoppedTime = length; }
				return mPlaying;
			}
		}
		public float time
		{
			get { return Running ? (Time.time - mStartTime) * speed : mStoppedTime; }
			set { mStartTime = Time.time - (speed != 0f ? value / speed : 0f); mStoppedTime = value; }
		}
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 1f; }
			set { time = value * length; }
		}
		public float normalizedSpeed { get { return length > 0f ? speed / length : speed; } set { speed = value * length; } }
	}

	/// Legacy animation component: Play/CrossFade start a clip's state; a non-looping clip stops after its length.
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> mStates = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true, animatePhysics;
		public WrapMode wrapMode;
		public AnimationCullingType cullingType;

		AnimationState Find(string name)
		{
			foreach (AnimationState s in mStates) if (s.name == name) return s;
			if (clip != null && clip.name == name) { AddClip(clip, name); return mStates[mStates.Count - 1]; }
			return null;
		}
		public AnimationState this[string name] { get { return Find(name); } }
		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			RemoveClip(newName);
			mStates.Add(new AnimationState { mOwner = this, clip = clip, name = newName, wrapMode = clip.wrapMode });
		}
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
		public void RemoveClip(string clipName) { mStates.RemoveAll(s => s.name == clipName); }
		public void RemoveClip(AnimationClip clip) { mStates.RemoveAll(s => s.clip == clip); }
		public AnimationClip GetClip(string name) { AnimationState s = Find(name); return s != null ? s.clip : null; }
		public int GetClipCount() { return mStates.Count; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = Find(animation);
			if (s == null) return false;
			foreach (AnimationState o in mStates) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.mPlaying = false;
			s.mPlaying = true;
			s.mStartTime = Time.time;
			s.weight = 1f;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public void Blend(string animation) { AnimationState s = Find(animation); if (s != null) s.enabled = true; }
		public void Blend(string animation, float targetWeight) { Blend(animation); }
		public void Blend(string animation, float targetWeight, float fadeLength) { Blend(animation); }
		public AnimationState PlayQueued(string animation) { Play(animation); return Find(animation); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return Find(animation); }
		public AnimationState CrossFadeQueued(string animation) { Play(animation); return Find(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { Play(animation); return Find(animation); }
		public void Stop() { foreach (AnimationState s in mStates) s.mPlaying = false; }
		public void Stop(string name) { AnimationState s = Find(name); if (s != null) s.mPlaying = false; }
		public void Rewind() { foreach (AnimationState s in mStates) s.mStartTime = Time.time; }
		public void Rewind(string name) { AnimationState s = Find(name); if (s != null) s.mStartTime = Time.time; }
		public void Sample() { }
		public bool IsPlaying(string name) { AnimationState s = Find(name); return s != null && s.Running; }
		public bool isPlaying { get { foreach (AnimationState s in mStates) if (s.Running) return true; return false; } }
		public IEnumerator GetEnumerator() { return mStates.ToArray().GetEnumerator(); }
		internal override void OnCloned()
		{
			List<AnimationState> old = mStates;
			mStates = new List<AnimationState>();
			foreach (AnimationState s in old)
				mStates.Add(new AnimationState { mOwner = this, clip = s.clip, name = s.name, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode, blendMode = s.blendMode });
		}
	}
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers }

	public struct Particle
	{
		public Vector3 position, velocity;
		public float energy, startEnergy, size, rotation, angularVelocity;
		public Color color;
	}

	public class ParticleSystem : Component
	{
		float mStart = float.NegativeInfinity;
		bool mPlaying, mPaused;
		public bool loop = true, playOnAwake = true, enableEmission = true;
		public float duration = 5f, startDelay, startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation, emissionRate = 10f, playbackSpeed = 1f, gravityModifier;
		public Color startColor = Color.white;
		public int maxParticles = 1000;
		public bool isPlaying { get { return mPlaying && !mPaused && (loop || Time.time - mStart < duration + startLifetime); } }
		public bool isStopped { get { return !isPlaying && !mPaused; } }
		public bool isPaused { get { return mPaused; } }
		public float time { get { return mPlaying ? Time.time - mStart : 0f; } set { mStart = Time.time - value; } }
		public int particleCount { get { return 0; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { mPlaying = true; mPaused = false; mStart = Time.time; if (withChildren) ForChildren(p => p.Play(false)); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { mPlaying = false; mPaused = false; if (withChildren) ForChildren(p => p.Stop(false)); }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { mPaused = true; if (withChildren) ForChildren(p => p.Pause(false)); }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public void Simulate(float t) { }
		public bool IsAlive() { return isPlaying; }
		public bool IsAlive(bool withChildren) { return isPlaying; }
		void ForChildren(Action<ParticleSystem> a)
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) a(p);
		}
	}

	public class ParticleEmitter : Component
	{
		bool mEnabled = true;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public bool emit = true, useWorldSpace = true;
		public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3f, maxEnergy = 3f, minEmission = 50f, maxEmission = 50f, emitterVelocityScale = 0.05f;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
		public Particle[] particles = new Particle[0];
		public int particleCount { get { return particles.Length; } }
		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { particles = new Particle[0]; }
		public void Simulate(float deltaTime) { }
	}

	public class ParticleAnimator : Component
	{
		public bool autodestruct, doesAnimateColor;
		public Color[] colorAnimation = new Color[0];
		public Vector3 force, rndForce, worldRotationAxis, localRotationAxis;
		public float sizeGrow, damping = 1f;
	}
}
