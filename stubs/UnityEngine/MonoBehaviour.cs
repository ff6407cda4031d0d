// Stands in for UnityEngine.MonoBehaviour (coroutines, Invoke) and the yield instructions; World (StandIn.cs) runs them.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = World.FindMethod(GetType(), methodName, value != null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = (IEnumerator)World.Call(this, m, value);
			return routine == null ? null : World.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(IEnumerator routine) => World.StopCoroutines(this, c => c.routine == routine);
		public void StopCoroutine(Coroutine routine) => World.StopCoroutines(this, c => c == routine);
		public void StopCoroutine(string methodName) => World.StopCoroutines(this, c => c.methodName == methodName);
		public void StopAllCoroutines() => World.StopCoroutines(this, c => true);

		public void Invoke(string methodName, float time) => World.Schedule(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => World.Schedule(this, methodName, time, repeatRate);
		public void CancelInvoke() => World.invokes.RemoveAll(i => i.owner == (object)this);
		public void CancelInvoke(string methodName) => World.invokes.RemoveAll(i => i.owner == (object)this && i.name == methodName);

		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitingFor;
		internal float until;
		internal int yieldFrame;
		internal bool done;
		internal Coroutine parent;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
