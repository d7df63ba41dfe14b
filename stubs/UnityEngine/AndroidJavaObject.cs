// Stand-in for the game engine's AndroidJavaObject (headless; see README).
namespace UnityEngine
{
	// There is no Java side off Android: calls are noted on the console and do nothing.
	public class AndroidJavaObject
	{
		readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

		public void CallStatic(string methodName, params object[] args) { Debug.Log("AndroidJavaObject " + m_ClassName + "." + methodName + " (no Java side)"); }
	}
}
