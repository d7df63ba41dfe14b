/*
 * A loading frame that leaves initialization, release and packet handling to CFrameBase, and that
 * advances the fade manager on every frame.
 */
namespace ObleBex
{
	public class CFrameLoad_Chr : CFrameBase 
	{
		public CFrameLoad_Chr()
		{
			MemName = "Frame_Load";
		}
		
		/// <summary>
		/// Always reports that no preloading is needed.
		/// </summary>
		public override bool PrevLoading()
		{
			return true;
		}
		
        public override void Initialize()
        {
            base.Initialize();
		}
		
        public override void Update() 
        {
            base.Update();
            // Runs after the base update on each frame; the fade manager's return value is ignored
            // here.
            CFadeInOutManager.GetInstance.Update();
        }
		
		public override bool NetRecivePacket(ServerModule.CNewMassage message_)
		{
            ServerModule.CNewMassage Temp = new ServerModule.CNewMassage(message_);	//메모리 복사
            byte[] datalist = new byte[Temp.m_buffer.Length];
            System.Array.Copy(Temp.m_buffer, datalist, Temp.m_buffer.Length);
			// The base class handles the original message.
			return base.NetRecivePacket(message_);
		}
		
		public override bool Release()
		{
			base.Release();
			return true;
		}
	}
}
