namespace ObleBex
{
	using UnityEngine;
 
	/// <summary>
	/// Every override only forwards to INGUIWin, and Update does nothing each frame.
	/// </summary>
	public class CNGUIMain : INGUIWin
	{	
		public CNGUIMain()
		{
		}

		 // 창을 활성
		public override void Init ( )
		{
			base.Init ();
		}
		// ui 윈도우 파괴.
		public override void  Destroy ( )
		{
			base.Destroy ( );
		}
		// 창을 연다
		public override void Open ( )
		{
			base.Open ();
		}
		// 창을 닫는다
		public override void Close ( )
		{
			base.Close ( );
		}
		// 업데이트
		public override void Update ( )
		{
		}
	}
}
