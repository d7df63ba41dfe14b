/*
 * Wraps the battle pause window. Init, which InitData runs, finds the continue, exit and system
 * buttons among the window's direct children, sets their labels from game text and hides the
 * window. All three buttons share the one click delegate passed to InitData, so that handler tells
 * them apart by the GameObject it receives.
 */
using UnityEngine;

namespace ObleBex
{
	class CUIBattleStopWindow : INGUIWin
	{
		public CUIBattleStopWindow()
		{
			return;
		}
		public override void Init()
		{
            base.Init();
            // Buttons are matched by exact child name, and each needs a "text" child that carries
            // a UILabel.
            for (int begin = 0; begin < this.MemWin.transform.childCount; ++begin)
            {
                Transform child = this.MemWin.transform.GetChild( begin );
                switch( child.name )
				{
				case "Btn_Play":
					this.MemBtnContinue = child.GetComponent<UIButton>();
					
					child.FindChild( "text" ).GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( (int)eTEXTID.BATTLE_PAUSE_CONTINUE );
					break;
				case "Btn_X":
					this.MemBtnExit = child.GetComponent<UIButton>();
					child.FindChild( "text" ).GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( (int)eTEXTID.BATTLE_PAUSE_EXIT );
					break;
				case "Btn_System":
					this.MemBtnOption = child.GetComponent<UIButton>();
					child.FindChild( "text" ).GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData( (int)eTEXTID.BATTLE_PAUSE_TIP );
					break;
				}
			}
			this.MemWin.SetActive( false );
		}

		public void InitData( UIEventListener.VoidDelegate fuc_ )
		{
			this.Init();
			UIEventListener.Get( this.MemBtnContinue.gameObject ).onClick = fuc_;
			UIEventListener.Get( this.MemBtnExit.gameObject ).onClick = fuc_;
			UIEventListener.Get( this.MemBtnOption.gameObject ).onClick = fuc_;
		}

		/// <summary>
		/// Detaches the shared click handler from each button, then drops the references.
		/// </summary>
		public override void Destroy()
		{
			base.Destroy();
			UIEventListener.Get( this.MemBtnContinue.gameObject ).onClick = null;
			UIEventListener.Get( this.MemBtnExit.gameObject ).onClick = null;
			UIEventListener.Get( this.MemBtnOption.gameObject ).onClick = null;
			this.MemBtnContinue = null;
			this.MemBtnExit = null;
			this.MemBtnOption = null;
		}
		
		public override void Update()
		{
		}

		private UIButton MemBtnContinue;
		private UIButton MemBtnExit;
		private UIButton MemBtnOption;
	}
}
