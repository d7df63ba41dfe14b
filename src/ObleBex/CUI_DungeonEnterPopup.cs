using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Popup of the dungeon entry window's random buff slot ("DungeonEnter_PopupWin"): what the
	/// random buff is, with the buff held for the current kind of dungeon if there is one.
	/// </summary>
	public class CUI_DungeonEnterPopup : INGUIWin
	{
		private UILabel MemName;
		private UILabel MemText;
		private UITexture MemIcon;

		public override void Init()
		{
			base.Init();

			MemName = CClearCharacterInfo.Find<UILabel>(MemWin.transform, "Popup/Name");
			MemText = CClearCharacterInfo.Find<UILabel>(MemWin.transform, "Popup/Text");
			MemIcon = CClearCharacterInfo.Find<UITexture>(MemWin.transform, "Popup/Icon");

			Transform ok = MemWin.transform.FindChild("Popup/OkBtn");
			if (null != ok)
			{
				UIEventListener.Get(ok.gameObject).onClick = CloseDelegate;
			}
		}

		public override void Open()
		{
			base.Open();

			CPassiveSkill skill = (CUI_DungeonEnter.eDungeonType.NORMAL_AND_GHOST == CBuffManager.GetInstance.MemRandomType)
				? CBuffManager.GetInstance.MemNormalRandomSkill
				: CBuffManager.GetInstance.MemWorldRandomSkill;

			if (null != MemName)
			{
				MemName.text = (null == skill) ? COtherGameTextXml.GetInstance.GetGameTextData(1662) : skill.MemName;
			}
			if (null != MemText)
			{
				MemText.text = (null == skill) ? COtherGameTextXml.GetInstance.GetGameTextData(660) : skill.MemPassiveText;
			}
			if (null != MemIcon)
			{
				MemIcon.sellectTextureNum = CBuffManager.GetInstance.GetRanTex();
			}
		}

		private void CloseDelegate(GameObject obj_, object data_)
		{
			CNGUIMngr.GetInstance.CloseGUI("DungeonEnter_PopupWin");
		}
	}
}
