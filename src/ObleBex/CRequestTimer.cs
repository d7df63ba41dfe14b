using System;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Counts a request's remaining time down on the label it sits on, as "HH : MM : SS". The end
	/// time is given in server ticks; from then on the count follows Time.deltaTime. When it runs
	/// out the request window turns the slot into its claim button.
	/// </summary>
	public class CRequestTimer : MonoBehaviour
	{
		private UILabel MemLabel;
		private float MemRemainTime;
		private bool MemHidden;
		private bool MemRunning;

		/// <summary>
		/// A friend request of the request list, ending at endtime_.
		/// </summary>
		public void SetData(long endtime_)
		{
			Begin(endtime_, false);
		}

		/// <summary>
		/// The player's own hidden request, ending at endtime_.
		/// </summary>
		public void SetHiddenData(long endtime_)
		{
			Begin(endtime_, true);
		}

		private void Begin(long endtime_, bool hidden_)
		{
			long ticks = endtime_ - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
			MemRemainTime = (float)TimeSpan.FromTicks(ticks).TotalSeconds;
			MemHidden = hidden_;
			MemRunning = true;
			Render();
		}

		void Update()
		{
			if (false == MemRunning)
			{
				return;
			}

			MemRemainTime -= Time.deltaTime;
			Render();

			if (0f < MemRemainTime)
			{
				return;
			}

			MemRunning = false;

			CGUIRequest win = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIRequest>("RequestWin");
			if (null == win)
			{
				return;
			}

			if (MemHidden)
			{
				win.HiddenOnChangeBtn();
			}
			else
			{
				win.MemFriendNormalRequestDataSetting();
			}
		}

		private void Render()
		{
			if (null == MemLabel)
			{
				MemLabel = GetComponent<UILabel>();
				if (null == MemLabel)
				{
					return;
				}
			}

			if (0f >= MemRemainTime)
			{
				MemLabel.text = "00 : 00 : 00";
				return;
			}

			TimeSpan time = TimeSpan.FromSeconds(MemRemainTime);
			MemLabel.text = ((int)time.TotalHours).ToString("D2") + " : " + time.Minutes.ToString("D2") + " : " + time.Seconds.ToString("D2");
		}
	}
}
