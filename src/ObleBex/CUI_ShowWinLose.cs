using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The battle's win or lose banner ("ShowWinLoseWin"). The battle sets IsWIN as it ends and
	/// reports it with "BattleEnd"; Open shows the Win or the Lose child.
	/// </summary>
	public class CUI_ShowWinLose : INGUIWin
	{
		public bool IsWIN;

		private GameObject MemWinObj;
		private GameObject MemLoseObj;

		public CUI_ShowWinLose()
		{
			IsWIN = false;
		}

		public override void Init()
		{
			base.Init();

			IsWIN = false;

			if (null == MemWin)
			{
				return;
			}

			MemWinObj = FindObject("Win");
			MemLoseObj = FindObject("Lose");
		}

		private GameObject FindObject(string name_)
		{
			Transform child = MemWin.transform.FindChild(name_);
			return (null == child) ? null : child.gameObject;
		}

		public override void Open()
		{
			base.Open();

			if (null != MemWinObj)
			{
				MemWinObj.SetActive(IsWIN);
			}

			if (null != MemLoseObj)
			{
				MemLoseObj.SetActive(!IsWIN);
			}
		}

		public override void Close()
		{
			if (null != MemWinObj)
			{
				MemWinObj.SetActive(false);
			}

			if (null != MemLoseObj)
			{
				MemLoseObj.SetActive(false);
			}

			base.Close();
		}
	}
}
