using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// The equipment collection book. MemCollectionGroup is one flat list: each collection of the
	/// table is a header entry (title, size, reward and the special reward code it answers to)
	/// followed by one entry per item of the collection, marked when the player has owned it.
	/// </summary>
	public class CEquipCollectionDataManager
	{
		private static CEquipCollectionDataManager Instance;

		public List<EquipCollectionData> MemCollectionGroup = new List<EquipCollectionData>();

		/// <summary>
		/// Item codes collected since the book was last viewed; their count is the "new" badge.
		/// </summary>
		public List<int> MemNewCode = new List<int>();

		/// <summary>
		/// Collection rewards ready to be claimed; the packet handlers keep it up to date.
		/// </summary>
		public int MemSpecialRwdEquipCnt = 0;

		// Collected item codes, kept apart from the entries so a reload of the book keeps them.
		private HashSet<int> MemCollected = new HashSet<int>();

		public static CEquipCollectionDataManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CEquipCollectionDataManager();
				}
				return Instance;
			}
		}

		/// <summary>
		/// Builds the book once the tables are loaded. Returns the progress, 1 when done.
		/// </summary>
		public float Load()
		{
			LoadCollectionEquipData();
			return 1.0f;
		}

		/// <summary>
		/// Rebuilds the entries from the collection table (again after a language change, since
		/// the titles come from the text table). Reward states of the headers are carried over.
		/// </summary>
		public void LoadCollectionEquipData()
		{
			Dictionary<uint, EquipCollectionData> oldHeaders_ = new Dictionary<uint, EquipCollectionData>();
			foreach (EquipCollectionData data_ in MemCollectionGroup)
			{
				if (!string.IsNullOrEmpty(data_.MemTitleName) && !oldHeaders_.ContainsKey(data_.MemEventCode))
				{
					oldHeaders_.Add(data_.MemEventCode, data_);
				}
			}

			MemCollectionGroup.Clear();

			List<CEquipCollectionData> table_ = COtherXMLParser.GetInstance.GetEquipCollectionDataList;
			if (null == table_)
			{
				return;
			}

			foreach (CEquipCollectionData collection_ in table_)
			{
				List<CEquipItem> items_ = new List<CEquipItem>();
				foreach (int code_ in collection_.MemItemCodeList)
				{
					CEquipItem item_ = COtherXMLParser.GetInstance.GetItemData(code_) as CEquipItem;
					if (null != item_)
					{
						items_.Add(item_);
					}
				}
				if (items_.Count == 0)
				{
					continue;
				}

				EquipCollectionData header_ = new EquipCollectionData();
				// The book tells headers from members by a non-empty title.
				header_.MemTitleName = string.IsNullOrEmpty(collection_.MemTitle) ? collection_.MemID.ToString() : collection_.MemTitle;
				header_.MemTitleCountMax = items_.Count;
				header_.MemRewardCount = collection_.MemRewardCount;
				header_.MemRewardIconNum = collection_.MemRewardIconNum;
				header_.MemEventCode = collection_.MemID;

				EquipCollectionData old_;
				if (oldHeaders_.TryGetValue(header_.MemEventCode, out old_))
				{
					header_.MemPK = old_.MemPK;
					header_.MemState = old_.MemState;
				}
				MemCollectionGroup.Add(header_);

				foreach (CEquipItem item_ in items_)
				{
					EquipCollectionData member_ = new EquipCollectionData();
					member_.MemItemData = item_;
					member_.MemTitleCountMax = items_.Count;
					member_.MemEventCode = collection_.MemID;
					MemCollectionGroup.Add(member_);
				}
			}

			ApplyState();
		}

		/// <summary>
		/// An item already collected when the list is loaded.
		/// </summary>
		public void AddServerData(int code_)
		{
			MemCollected.Add(code_);
			ApplyState();
		}

		/// <summary>
		/// An item newly collected: marked new until the book shows it.
		/// </summary>
		public void AddItem(int code_)
		{
			MemCollected.Add(code_);
			if (!MemNewCode.Contains(code_))
			{
				MemNewCode.Add(code_);
			}
			ApplyState();
		}

		public void ItemNewDelete(EquipCollectionData data_)
		{
			if (null == data_ || null == data_.MemItemData)
			{
				return;
			}
			MemNewCode.Remove(data_.MemItemData.MemItemCode);
			ApplyState();
		}

		public void ItemNewDeleteAll()
		{
			MemNewCode.Clear();
			ApplyState();
		}

		/// <summary>
		/// Member entries marked collected.
		/// </summary>
		public int GetMyItemCount()
		{
			int count_ = 0;
			foreach (EquipCollectionData data_ in MemCollectionGroup)
			{
				if (null != data_.MemItemData && data_.MemInsert == '1')
				{
					++count_;
				}
			}
			return count_;
		}

		public int GetTotalItemCount()
		{
			int count_ = 0;
			foreach (EquipCollectionData data_ in MemCollectionGroup)
			{
				if (null != data_.MemItemData)
				{
					++count_;
				}
			}
			return count_;
		}

		/// <summary>
		/// Forgets the player's collection and reward states at logout; the book itself stays.
		/// </summary>
		public void Release()
		{
			MemCollected.Clear();
			MemNewCode.Clear();
			MemSpecialRwdEquipCnt = 0;
			foreach (EquipCollectionData data_ in MemCollectionGroup)
			{
				data_.MemPK = 0;
				data_.MemState = 0;
			}
			ApplyState();
		}

		private void ApplyState()
		{
			foreach (EquipCollectionData data_ in MemCollectionGroup)
			{
				if (null == data_.MemItemData)
				{
					continue;
				}
				int code_ = data_.MemItemData.MemItemCode;
				data_.MemInsert = MemCollected.Contains(code_) ? '1' : '0';
				data_.MemNewInsert = MemNewCode.Contains(code_) ? '1' : '0';
			}
		}
	}
}
