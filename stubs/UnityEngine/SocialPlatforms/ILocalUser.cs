// Stand-in for the game engine's ILocalUser (headless; see README).
namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
	}
}
