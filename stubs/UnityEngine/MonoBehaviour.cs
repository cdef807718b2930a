// Stand-in for the Unity engine: MonoBehaviour (Invoke, coroutines) and yield instructions (plain stand-in, not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mOnEnabled, mStarted;
		internal List<Coroutine> mCoroutines = new List<Coroutine>();

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.CallNamed(this, methodName, value, true) as IEnumerator;
			if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in mCoroutines.ToArray()) if (c.mMethodName == methodName) c.Stop();
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in mCoroutines.ToArray()) if (c.mRoutine == routine) c.Stop();
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in mCoroutines.ToArray()) c.Stop();
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal string mMethodName;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWait;
		internal float mResumeAt;
		internal int mYieldFrame;
		internal bool mDone;

		internal void Stop()
		{
			mDone = true;
			if (mOwner != null) mOwner.mCoroutines.Remove(this);
		}

		internal bool Ready()
		{
			if (Time.frameCount <= mYieldFrame) return false;
			object w = mWait;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.time + 1e-4f >= mResumeAt;
			if (w is Coroutine) return ((Coroutine)w).mDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			// Any other yielded object resumes on the next frame here, while in Unity a
			// WaitForEndOfFrame resumes at the end of the same frame.
			return true;
		}

		// Runs the routine until its next yield (nested IEnumerators run in place).
		internal void Advance()
		{
			while (!mDone)
			{
				if (mStack.Count == 0) { Stop(); return; }
				IEnumerator top = mStack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(); return; }
				if (!more) { mStack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { mStack.Push((IEnumerator)y); continue; }
				mWait = y;
				mYieldFrame = Time.frameCount;
				if (y is WaitForSeconds) mResumeAt = Time.time + ((WaitForSeconds)y).mSeconds;
				return;
			}
		}
	}
}
