// Stand-in for the game engine's Behaviour (headless; see README).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				EngineLoop.OnEnabledChanged(this);
			}
		}
	}
}
