// Stand-in for the game engine's Coroutine (headless; see README).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// EngineLoop steps it once a frame.
	public class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Root;
		internal readonly string m_MethodName;
		// The running enumerator on top; a yielded IEnumerator runs nested above its caller.
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal float m_WaitUntil;
		internal bool m_Done;
		internal int m_LastStepFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_Owner = owner;
			m_Root = routine;
			m_MethodName = methodName;
			m_Stack.Push(routine);
		}
	}
}
