/*
 * Drives one reward row in a scroll list. SetData finds child widgets on first use and reads the
 * reward's server state by MemID, from the special reward list or the event cash list depending on
 * type. It then styles the claim button from that state and fills up to three item slots. A button
 * click sends the claim request that matches the type, and UpdateDate reapplies a new state
 * without rebinding the row.
 */
using AsyncSocketSampleApp;
using UnityEngine;
using ObleBex;

namespace ScrollList
{
	internal class CMissionRewardBar : cUIScrollListBase
	{
		private GameObject MemRoot;

		private UILabel MemText;

		private UITexture MemIconImg00;

		private UITexture MemIconImg01;

		private UITexture MemIconImg02;

		private UILabel MemItemCnt00;

		private UILabel MemItemCnt01;

		private UILabel MemItemCnt02;

		private GameObject MemOkReward;

		private GameObject MemEdge;

		/// <summary>
		/// For ACCESS, LEVEL and DUNGEON this holds the special reward pk; for the two cash types
		/// it holds the reward code instead.
		/// </summary>
		public ulong MemServerRewardPK;

		public eMISSION_REWARD_TYPE MemType;

		public void SetData(eMISSION_REWARD_TYPE type_, CMissionRewardData data_)
		{
			// MemRoot doubles as the flag that widgets were already looked up.
			if (null == MemRoot)
			{
				FindObject();
			}
			// Types outside the two groups below leave state 0, so the button shows grey and
			// disabled.
			ulong num = 0uL;
			byte state = 0;
			MemType = type_;
			switch (MemType)
			{
			case eMISSION_REWARD_TYPE.ACCESS:
			case eMISSION_REWARD_TYPE.LEVEL:
			case eMISSION_REWARD_TYPE.DUNGEON:
			{
				_stSpesialReward specialReward = CPlayerManager.GetInstance.MemSpecialRewardList.Find((_stSpesialReward p) => p.code == data_.MemID);
				num = specialReward.pk;
				state = specialReward.state;
				break;
			}
			case eMISSION_REWARD_TYPE.AccrueCash:
			case eMISSION_REWARD_TYPE.UsedCash:
			{
				_stEventReward eventReward = CPlayerManager.GetInstance.MemEventCashRewardList.Find((_stEventReward p) => p.code == data_.MemID);
				num = eventReward.code;
				state = eventReward.state;
				// The event reward is stored on the button's listener; ClickReward gets it back
				// through data_ and casts it.
				UIEventListener.Get(MemOkReward).parameter = eventReward;
				break;
			}
			}
			// State 0 greys and disables the button, 1 makes it white and clickable, and 2 shows
			// the edge label with a white but unclickable button. Other values leave the widgets
			// as they were.
			switch (state)
			{
			case 0:
				MemEdge.SetActive(value: false);
				MemOkReward.collider.enabled = false;
				MemOkReward.GetComponentInChildren<UISprite>().color = Color.gray;
				MemOkReward.GetComponentInChildren<UILabel>().color = Color.gray;
				break;
			case 1:
				MemEdge.SetActive(value: false);
				MemOkReward.collider.enabled = true;
				MemOkReward.GetComponentInChildren<UISprite>().color = Color.white;
				MemOkReward.GetComponentInChildren<UILabel>().color = Color.white;
				break;
			case 2:
				MemEdge.SetActive(value: true);
				MemOkReward.collider.enabled = false;
				MemOkReward.GetComponentInChildren<UISprite>().color = Color.white;
				MemOkReward.GetComponentInChildren<UILabel>().color = Color.white;
				break;
			}
			MemServerRewardPK = num;
			MemText.text = data_.MemText;
			MemIconImg00.sellectTextureNum = data_.MemItem00;
			// An item id of 0 hides the icon, and an empty count string hides the count label;
			// each of the three slots is handled the same way.
			MemIconImg00.gameObject.SetActive(data_.MemItem00 != 0);
			MemItemCnt00.gameObject.SetActive(!data_.MemItemCount00.Equals(string.Empty));
			MemItemCnt00.text = data_.MemItemCount00;
			MemIconImg01.sellectTextureNum = data_.MemItem01;
			MemIconImg01.gameObject.SetActive(data_.MemItem01 != 0);
			MemItemCnt01.gameObject.SetActive(!data_.MemItemCount01.Equals(string.Empty));
			MemItemCnt01.text = data_.MemItemCount01;
			MemIconImg02.sellectTextureNum = data_.MemItem02;
			MemIconImg02.gameObject.SetActive(data_.MemItem02 != 0);
			MemItemCnt02.gameObject.SetActive(!data_.MemItemCount02.Equals(string.Empty));
			MemItemCnt02.text = data_.MemItemCount02;
		}

		/// <summary>
		/// Same styling as the state switch in SetData, used to refresh a row that is already
		/// bound.
		/// </summary>
		public void UpdateDate(byte state_)
		{
			switch (state_)
			{
			case 0:
				MemEdge.SetActive(value: false);
				MemOkReward.collider.enabled = false;
				MemOkReward.GetComponentInChildren<UISprite>().color = Color.gray;
				MemOkReward.GetComponentInChildren<UILabel>().color = Color.gray;
				break;
			case 1:
				MemEdge.SetActive(value: false);
				MemOkReward.collider.enabled = true;
				MemOkReward.GetComponentInChildren<UISprite>().color = Color.white;
				MemOkReward.GetComponentInChildren<UILabel>().color = Color.white;
				break;
			case 2:
				MemEdge.SetActive(value: true);
				MemOkReward.collider.enabled = false;
				MemOkReward.GetComponentInChildren<UISprite>().color = Color.white;
				MemOkReward.GetComponentInChildren<UILabel>().color = Color.white;
				break;
			}
		}

		/// <summary>
		/// The cash branch depends on SetData having stored a _stEventReward as the listener
		/// parameter; the other types send MemServerRewardPK.
		/// </summary>
		private void ClickReward(GameObject go, object data_)
		{
			switch (MemType)
			{
			case eMISSION_REWARD_TYPE.ACCESS:
			case eMISSION_REWARD_TYPE.LEVEL:
			case eMISSION_REWARD_TYPE.DUNGEON:
				FrmClient.GetInstance.OnSendSpesialRewardCompensate(MemServerRewardPK);
				break;
			case eMISSION_REWARD_TYPE.AccrueCash:
			case eMISSION_REWARD_TYPE.UsedCash:
			{
				_stEventReward eventReward = (_stEventReward)data_;
				FrmClient.GetInstance.SEND_X2G_EVENT_REWARD_COMPENSATE_REQ(eventReward.eventpk, eventReward.eventtype, eventReward.code);
				break;
			}
			}
		}

		/// <summary>
		/// Matches children by name and ignores the rest. The edge label and the button caption get
		/// fixed texts, and the button is wired to ClickReward here, so this runs once per row.
		/// </summary>
		public void FindObject()
		{
			MemRoot = base.gameObject;
			for (int i = 0; i < MemRoot.transform.childCount; i++)
			{
				Transform child = MemRoot.transform.GetChild(i);
				string text = child.name;
				if (text == null)
				{
					continue;
				}
				if (!(text == "Text"))
				{
					if (!(text == "item00"))
					{
						if (!(text == "item01"))
						{
							if (!(text == "item02"))
							{
								if (!(text == "ItemCnt00"))
								{
									if (!(text == "ItemCnt01"))
									{
										if (!(text == "ItemCnt02"))
										{
											if (!(text == "edge"))
											{
												if (text == "OK_Reward")
												{
													MemOkReward = child.gameObject;
													child.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1937);
													UIEventListener.Get(MemOkReward).onClick = ClickReward;
												}
											}
											else
											{
												MemEdge = child.gameObject;
												MemEdge.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1842);
											}
										}
										else
										{
											MemItemCnt02 = child.GetComponent<UILabel>();
										}
									}
									else
									{
										MemItemCnt01 = child.GetComponent<UILabel>();
									}
								}
								else
								{
									MemItemCnt00 = child.GetComponent<UILabel>();
								}
							}
							else
							{
								MemIconImg02 = child.GetComponent<UITexture>();
							}
						}
						else
						{
							MemIconImg01 = child.GetComponent<UITexture>();
						}
					}
					else
					{
						MemIconImg00 = child.GetComponent<UITexture>();
					}
				}
				else
				{
					MemText = child.GetComponent<UILabel>();
				}
			}
		}
	}
}
