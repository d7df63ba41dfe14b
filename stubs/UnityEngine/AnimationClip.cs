// Stand-in for the game engine's AnimationClip (headless; see README).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	// No curves; a blank clip lasts 0 s. Its events are called as a playing state passes their time.
	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public AnimationClip() { }
		internal AnimationClip(string name) { this.name = name; }

		public float length { get; set; }
		public WrapMode wrapMode { get; set; }

		public AnimationEvent[] events { get { return m_Events.ToArray(); } }

		public void AddEvent(AnimationEvent evt)
		{
			if (evt == null) return;
			int i = m_Events.Count;
			while (i > 0 && m_Events[i - 1].time > evt.time) i--;
			m_Events.Insert(i, evt);
		}

		// A ".anim" asset: each line "<time> <function> [<string parameter>]" is an event; the clip lasts
		// until its last event.
		internal static AnimationClip FromText(string name, byte[] bytes)
		{
			AnimationClip clip = new AnimationClip(name);
			using (StringReader reader = new StringReader(System.Text.Encoding.UTF8.GetString(bytes)))
			{
				string line;
				while (null != (line = reader.ReadLine()))
				{
					string[] words = line.Trim().Split(new char[] { ' ' }, 3);
					if (words.Length < 2) continue;
					AnimationEvent evt = new AnimationEvent();
					evt.time = float.Parse(words[0], CultureInfo.InvariantCulture);
					evt.functionName = words[1];
					evt.stringParameter = words.Length > 2 ? words[2] : string.Empty;
					clip.AddEvent(evt);
					clip.length = Mathf.Max(clip.length, evt.time);
				}
			}
			return clip;
		}
	}
}
