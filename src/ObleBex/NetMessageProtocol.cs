namespace ObleBex
{
	/// <summary>
	/// How a message's struct is written behind its packet code: LitJson text or protobuf-net.
	/// </summary>
	public enum NetMessageProtocol
	{
		protobuf = 0,
		tcp_over_json = 1,
	}
}
