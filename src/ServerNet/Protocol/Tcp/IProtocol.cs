/*
 * Minimal protocol contract whose only member is a parameterless Initialize.
 */
using System.Net.Sockets;

namespace ServerNet.Protocol.Tcp
{
	public interface IProtocol
	{
		void Initialize ();
	}
}
