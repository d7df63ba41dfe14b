// Stand-in for the game engine's Animation (headless; see README).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// Keeps its clips and states; a clip asked for by name that the (missing) model does not hold is made
	// blank, lasting 0 s. Playing states advance with the frame loop and stop at the end of a clip that
	// does not loop.
	public class Animation : Behaviour, IEnumerable
	{
		static readonly List<Animation> s_Live = new List<Animation>();

		readonly List<AnimationState> m_States = new List<AnimationState>();
		readonly List<string> m_Queue = new List<string>();

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationCullingType cullingType { get; set; }

		internal override void OnEngineAttach() { s_Live.Add(this); }
		internal override void OnEngineDetach() { s_Live.Remove(this); }

		AnimationState Find(string name)
		{
			foreach (AnimationState s in m_States)
			{
				if (s.name == name) return s;
			}
			return null;
		}

		AnimationState GetState(string name)
		{
			if (name == null) return null;
			AnimationState state = Find(name);
			if (state == null)
			{
				AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip(name);
				state = new AnimationState(name, c);
				m_States.Add(state);
			}
			return state;
		}

		/// <summary>
		/// A name with no state gets a new blank state here, whereas Unity's indexer gives null for
		/// it.
		/// </summary>
		public AnimationState this[string name] { get { return GetState(name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			AnimationState old = Find(newName);
			if (old != null) m_States.Remove(old);
			m_States.Add(new AnimationState(newName, clip));
		}

		/// <summary>
		/// An unknown name gives a blank clip here, whereas Unity's GetClip gives null.
		/// </summary>
		public AnimationClip GetClip(string name) { return GetState(name).clip; }

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States)
				{
					if (s.enabled) return true;
				}
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = Find(name);
			return s != null && s.enabled;
		}

		public bool Play() { return Play(PlayMode.StopSameLayer); }

		public bool Play(PlayMode mode) { return clip != null && Play(clip.name, mode); }

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = GetState(animation);
			if (state == null) return false;
			// A missing model has no default clip: the first one it plays stands for it.
			if (clip == null) clip = state.clip;
			foreach (AnimationState s in m_States)
			{
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) Stop(s);
			}
			if (!state.enabled)
			{
				state.time = 0f;
				state.eventsCalled = 0;
			}
			state.enabled = true;
			return true;
		}

		/// <summary>
		/// Both overloads start the clip at once with no blending and ignore fadeLength, whereas
		/// Unity fades the other states out over that many seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }

		public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }

		// PlayNow starts it at once; CompleteOthers starts it when nothing else plays.
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
		{
			AnimationState state = GetState(animation);
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
			else m_Queue.Add(animation);
			// Returns the named state itself, whereas Unity plays a queued duplicate of the state
			// and returns that duplicate.
			return state;
		}

		public void Stop()
		{
			foreach (AnimationState s in m_States) Stop(s);
			m_Queue.Clear();
		}

		static void Stop(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
		}

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		WrapMode ModeOf(AnimationState s)
		{
			if (s.wrapMode != WrapMode.Default) return s.wrapMode;
			if (wrapMode != WrapMode.Default) return wrapMode;
			return s.clip != null ? s.clip.wrapMode : WrapMode.Default;
		}

		void CallEvents(AnimationState s)
		{
			AnimationEvent[] events = s.clip != null ? s.clip.events : new AnimationEvent[0];
			while (s.enabled && s.eventsCalled < events.Length && events[s.eventsCalled].time <= s.time)
			{
				AnimationEvent evt = events[s.eventsCalled++];
				gameObject.SendMessage(evt.functionName, evt.stringParameter, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Called by EngineLoop each frame.
		internal static void AdvanceAll(float deltaTime)
		{
			foreach (Animation a in s_Live.ToArray())
			{
				if (a.m_Destroyed || !a.enabled || !a.gameObject.activeInHierarchy || a.gameObject.m_IsAsset) continue;
				a.Advance(deltaTime);
			}
		}

		void Advance(float deltaTime)
		{
			foreach (AnimationState s in m_States.ToArray())
			{
				if (!s.enabled) continue;
				s.time += deltaTime * s.speed;
				CallEvents(s);
				WrapMode mode = ModeOf(s);
				bool ends = mode == WrapMode.Default || mode == WrapMode.Once;
				if (ends && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f)) Stop(s);
			}
			if (m_Queue.Count > 0 && !isPlaying)
			{
				string next = m_Queue[0];
				m_Queue.RemoveAt(0);
				Play(next);
			}
		}
	}
}
