// Stand-in for Unity's MonoBehaviour: messages, coroutines on the game clock and Invoke, run by Engine.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_onEnabled, m_started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			return Begin((IEnumerator)Engine.Invoke(this, m, value), methodName);
		}

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!gameObject.activeInHierarchy)
			{
				Engine.Errors.Add("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_owner = this, m_routine = routine, m_method = methodName };
			Engine.s_coroutines.Add(co);
			Engine.Step(co);
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in Engine.s_coroutines)
				if (co.m_owner == this && co.m_method == methodName) co.m_done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Engine.s_coroutines)
				if (co.m_owner == this) co.m_done = true;
			// Also drops this behaviour's pending Invoke calls, unlike Unity, where
			// StopAllCoroutines leaves them and only CancelInvoke removes them.
			Engine.s_invokes.RemoveAll(i => i.m_owner == this);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.s_invokes.Add(new Engine.Invocation { m_owner = this, m_method = methodName, m_time = Engine.s_time + time });
		}

		internal void Enable()
		{
			if (m_onEnabled) return;
			m_onEnabled = true;
			Engine.Call(this, "OnEnable");
			if (!m_started && !Engine.s_pendingStart.Contains(this)) Engine.s_pendingStart.Add(this);
		}

		internal void Disable()
		{
			if (!m_onEnabled) return;
			m_onEnabled = false;
			Engine.Call(this, "OnDisable");
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_method;
		internal bool m_done;
		internal int m_frame = -1;
		internal double m_until;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}
}
