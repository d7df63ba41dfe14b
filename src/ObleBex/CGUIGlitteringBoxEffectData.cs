namespace ObleBex
{
	/// <summary>
	/// One reward of a lucky box: its kind, code and amount, the card pictures, and the gain
	/// credited when its card is turned.
	/// </summary>
	public class CGUIGlitteringBoxEffectData
	{
		public LUCKY_GACHA_TYPE MemType;
		public ushort MemCode;
		public uint MemCount;
		// Credited once.
		public bool MemUpdate = false;

		public CGUIGlitteringBoxEffectData(_stLuckyBoxUnit unit_)
		{
			MemType = (LUCKY_GACHA_TYPE)unit_.type;
			MemCode = unit_.code;
			MemCount = unit_.value;
		}

		private static int GetBoxImgNum(LUCKY_GACHA_TYPE type_)
		{
			foreach (CGlitteringBoxData data in COtherXMLParser.GetInstance.GetGlitteringBoxDataList)
			{
				if (data.MemType == type_)
				{
					return data.MemImgNum;
				}
			}
			return 0;
		}

		/// <summary>
		/// Front of the card: the item or soldier won, else the picture of the reward kind.
		/// </summary>
		public int GetTextureImgNum()
		{
			switch (MemType)
			{
				case LUCKY_GACHA_TYPE.GACHA_ITEM:
					{
						CBaseItem item = COtherXMLParser.GetInstance.GetItemData(MemCode);
						if (null != item)
						{
							return item.MemUINumber;
						}
					}
					break;
				case LUCKY_GACHA_TYPE.GACHA_MECENARY:
					{
						CMercenaryBase soldier = COtherXMLParser.GetInstance.GetMercenaryData(MemCode);
						if (null != soldier)
						{
							return (int)soldier.MemTextureNumber;
						}
					}
					break;
			}
			return GetBoxImgNum(MemType);
		}

		/// <summary>
		/// Back of the card, the same for every reward.
		/// </summary>
		public int GetTextureBackNum()
		{
			return GetBoxImgNum(LUCKY_GACHA_TYPE.GACHA_NONE);
		}

		/// <summary>
		/// Credits honor, gold, satiation or battle keys to the player. Cash is set from the
		/// answer itself, items and soldiers come with their own notices.
		/// </summary>
		public void UpdateData()
		{
			if (MemUpdate)
			{
				return;
			}
			MemUpdate = true;

			var player = CPlayerManager.GetInstance.MyPlayerData;
			switch (MemType)
			{
				case LUCKY_GACHA_TYPE.GACHA_HONOR:
					player.SetHonor(player.GetHonor() + (int)MemCount);
					break;
				case LUCKY_GACHA_TYPE.GACHA_MONEY:
					player.SetMoney(player.GetMoney() + (int)MemCount);
					break;
				case LUCKY_GACHA_TYPE.GACHA_SATIATION:
					player.SetSatiation((ushort)(player.GetSatiation() + MemCount));
					break;
				case LUCKY_GACHA_TYPE.GACHA_BATTLEPOWER:
					player.SetBattleKey((ushort)(player.GetBattleKey() + MemCount));
					break;
			}
		}
	}
}
