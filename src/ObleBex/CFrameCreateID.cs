/*
 * Declares an empty frame that adds nothing to CFrameBase.
 */
namespace ObleBex
{
	public class CFrameCreateID : CFrameBase
	{
		public CFrameCreateID()
		{
		}
	}
}
