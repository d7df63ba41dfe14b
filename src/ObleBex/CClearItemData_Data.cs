namespace ObleBex
{
	/// <summary>
	/// One reward chest of a cleared dungeon: the server's drop and the name and icon shown for
	/// it. Drop types: 0 gold, 2 a mercenary, 3 rubies, anything else an item.
	/// </summary>
	public class CClearItemData_Data
	{
		public _successZoneDrop MemClearData;
		public string MemName;
		public int MemTexNum;

		public CClearItemData_Data()
		{
			MemClearData = new _successZoneDrop();
			MemName = string.Empty;
			MemTexNum = 0;
		}

		public CClearItemData_Data(_successZoneDrop data_)
		{
			MemClearData = data_;
			MemName = string.Empty;
			MemTexNum = 0;

			switch (data_.droptype)
			{
				case 0:
					MemName = data_.gamemoney_.ToString() + " " + COtherGameTextXml.GetInstance.GetGameTextData(1702);
					MemTexNum = CItemData.ITEM_TEXTURE_GOLD;
					break;
				case 2:
					{
						CMercenaryBase mercenary = COtherXMLParser.GetInstance.GetMercenaryData(data_.dropitemcode);
						if (null != mercenary)
						{
							MemName = mercenary.MemName;
							MemTexNum = (int)mercenary.MemTextureNumber;
						}
					}
					break;
				case 3:
					MemName = data_.gamemoney_.ToString();
					MemTexNum = CItemData.ITEM_TEXTURE_RUBY;
					break;
				default:
					{
						CBaseItem item = COtherXMLParser.GetInstance.GetItemData(data_.dropitemcode);
						if (null != item)
						{
							MemName = item.MemItemName;
							MemTexNum = item.MemUINumber;
						}
					}
					break;
			}
		}
	}
}
