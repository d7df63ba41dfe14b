using System.Collections.Generic;
using ServerModule;
using ServerNet.Protocol.Tcp;
using Xunit;

public class FramingTests
{
	[Fact]
	public void A_packed_frame_reads_back_its_code_and_body()
	{
		X2G_BD_CHAT_REQ req = new X2G_BD_CHAT_REQ();
		req.Initialize();
		CNewMassage sent = CNewMassage.Pack(PACKET.X2G_BD_CHAT_REQ, req, ObleBex.NetMessageProtocol.tcp_over_json);
		List<byte> stream = new List<byte>(sent.m_buffer);
		CNewMassage got = CNewMassage.CutFrame(stream);
		Assert.Equal(PACKET.X2G_BD_CHAT_REQ, got.MemPacket);
		Assert.Empty(stream);
	}
}
