// Stand-in for CLCryptography.EncyptUtil: passes each string through unchanged (see README).
namespace CLCryptography
{
	public class EncyptUtil
	{
	}
}
