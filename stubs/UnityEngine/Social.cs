// Stand-in for the game engine's Social (headless; see README).
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	// No platform account: the local user is never signed in.
	public static class Social
	{
		static readonly ILocalUser s_LocalUser = new LocalUser();

		public static ILocalUser localUser { get { return s_LocalUser; } }

		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public string id { get { return "0"; } }
		}
	}
}
