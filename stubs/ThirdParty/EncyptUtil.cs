// Stand-in for CLCryptography.EncyptUtil: passes each string through unchanged and decodes nothing (see README).
namespace CLCryptography
{
	public class EncyptUtil
	{
		public string DescryptString(string text_)
		{
			return text_;
		}
	}
}
