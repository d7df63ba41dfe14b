namespace ObleBex
{
	/// <summary>
	/// First screen that Main starts; it hands over to the patch screen on its first update.
	/// </summary>
	public class CFrameIntro : CFrameBase
	{
		public CFrameIntro()
		{
			MemName = "Frame_Intro";
		}

		public override void Initialize()
		{
			base.Initialize();
			MemFucActionList.AddNewFunList(NextFramePath);
		}

		private bool NextFramePath()
		{
			CFrameManager.GetInstance.ChangeFrame(new CFramePath());
			return true;
		}
	}
}
