using UnityEngine;
using ObleBex;

namespace ScrollList
{
	/// <summary>
	/// Row of the title list: name, progress toward the title and a check mark. Only a title that
	/// is reached or worn can be checked; the title window takes the checked row as its choice. A
	/// reached title whose reward is not taken yet asks for its reward instead.
	/// </summary>
	public class CTitleInfo_Bar : cUIScrollListBase
	{
		public ulong MemPK;
		public uint MemCode;
		public string NameText = string.Empty;
		public string AbilityText = string.Empty;

		private GameObject MemRoot;
		private UILabel MemName;
		private UILabel MemProgress;
		private GameObject MemCheck;
		private stTitleConditionInfo.eSTATE MemState;
		private UIEventListener.VoidDelegate MemClick;

		private void FindObject()
		{
			MemRoot = gameObject;
			Transform root = transform;
			MemName = root.FindChild("Name").GetComponent<UILabel>();
			MemProgress = root.FindChild("Progress").GetComponent<UILabel>();
			MemCheck = root.FindChild("Check").gameObject;
		}

		/// <summary>
		/// equip_ checks the row of the title chosen now. click_ gets this row as its data.
		/// </summary>
		public void SetData(stTitleConditionInfo info_, UIEventListener.VoidDelegate click_, bool equip_)
		{
			if (null == MemRoot)
			{
				FindObject();
			}

			MemPK = info_.MemPk;
			MemCode = info_.MemCode;
			MemState = info_.MemState;
			NameText = null == info_.DataInfo ? string.Empty : info_.DataInfo.MemName;
			AbilityText = null == info_.DataInfo ? string.Empty : info_.DataInfo.MemAbilityText;

			MemName.text = NameText;
			uint goal = null == info_.DataInfo ? 0 : info_.DataInfo.MemConditionValue;
			MemProgress.text = info_.MemValue.ToString() + " / " + goal.ToString();

			MemCheck.SetActive(equip_ && CanCheck());

			MemClick = click_;
			UIEventListener.Get(gameObject).parameter = this;
			UIEventListener.Get(gameObject).onClick = ClickBar;
		}

		private void ClickBar(GameObject go_, object data_)
		{
			if (stTitleConditionInfo.eSTATE.NORMAL == MemState)
			{
				AsyncSocketSampleApp.FrmClient.GetInstance.SEND_X2G_TL_TITLE_COMPENSATE_REQ(MemPK);
				return;
			}
			MemClick(go_, data_);
		}

		private bool CanCheck()
		{
			return stTitleConditionInfo.eSTATE.COMPLETE == MemState || stTitleConditionInfo.eSTATE.EQUIP == MemState;
		}

		/// <summary>
		/// Turns the check mark over.
		/// </summary>
		public void SetCheckText()
		{
			if (false == CanCheck())
			{
				MemCheck.SetActive(false);
				return;
			}
			MemCheck.SetActive(false == MemCheck.activeSelf);
		}

		public bool IsCheckMark()
		{
			return null != MemCheck && MemCheck.activeSelf;
		}
	}
}
