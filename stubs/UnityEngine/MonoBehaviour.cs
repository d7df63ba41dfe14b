// Stand-in for the game engine's MonoBehaviour (headless; see README).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	// Awake, OnEnable, Start, Update, LateUpdate, OnDisable and OnDestroy are found by name (any
	// visibility) and called by EngineLoop; coroutines run from EngineLoop.RunFrame.
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = EngineLoop.FindMethod(GetType(), methodName);
			if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			IEnumerator routine = (IEnumerator)method.Invoke(this, args);
			return EngineLoop.StartCoroutine(this, routine, methodName);
		}

		public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, null, null, null); }
	}
}
