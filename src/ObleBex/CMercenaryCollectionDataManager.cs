using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// The mercenary collection book: every mercenary of the table, grouped by attribute, with the
	/// ones the player has owned marked as inserted, newly inserted or raised to level 30.
	/// </summary>
	public class CMercenaryCollectionDataManager
	{
		private static CMercenaryCollectionDataManager Instance;

		public List<MercenaryCollectionData> MemCollectionGroupA = new List<MercenaryCollectionData>();
		public List<MercenaryCollectionData> MemCollectionGroupB = new List<MercenaryCollectionData>();
		public List<MercenaryCollectionData> MemCollectionGroupC = new List<MercenaryCollectionData>();
		public List<MercenaryCollectionData> MemCollectionGroupD = new List<MercenaryCollectionData>();

		/// <summary>
		/// Codes collected since the book was last viewed; their count is the "new" badge.
		/// </summary>
		public List<int> MemNewCode = new List<int>();

		/// <summary>
		/// Level 30 rewards waiting to be announced: how many and whose name.
		/// </summary>
		public int MemSoldierLevel30Count = 0;
		public string MemSoldierLevel30Name = string.Empty;
		public bool MemSoldierLevel30WinRequest = false;

		// Collected codes and their level 30 state, kept apart from the entries so a reload of the
		// book keeps them.
		private Dictionary<int, bool> MemCollected = new Dictionary<int, bool>();

		public static CMercenaryCollectionDataManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CMercenaryCollectionDataManager();
				}
				return Instance;
			}
		}

		/// <summary>
		/// Builds the book from the mercenary table, which is loaded before this step. Returns the
		/// progress, 1 when done.
		/// </summary>
		public float Load()
		{
			MemCollectionGroupA.Clear();
			MemCollectionGroupB.Clear();
			MemCollectionGroupC.Clear();
			MemCollectionGroupD.Clear();

			List<CMercenaryBase> table_ = COtherXMLParser.GetInstance.MemMercenaryBase;
			if (null != table_)
			{
				List<CMercenaryBase> sorted_ = new List<CMercenaryBase>(table_);
				sorted_.Sort((a, b) => a.MemId.CompareTo(b.MemId));

				HashSet<int> seen_ = new HashSet<int>();
				foreach (CMercenaryBase mercenary_ in sorted_)
				{
					if (!seen_.Add(mercenary_.MemId))
					{
						continue;
					}

					List<MercenaryCollectionData> group_ = GetGroup(mercenary_.MemAttribute);
					if (null == group_)
					{
						continue;
					}

					MercenaryCollectionData data_ = new MercenaryCollectionData();
					data_.Code = mercenary_.MemId;
					data_.Group = mercenary_.MemAttribute;
					group_.Add(data_);
				}
			}

			ApplyState();
			return 1.0f;
		}

		/// <summary>
		/// A card already owned when the list is loaded: collected, not new.
		/// </summary>
		public void AddServerData(int code_, int maxlevel_)
		{
			MemCollected[code_] = (1 <= maxlevel_);
			ApplyState(code_);
		}

		/// <summary>
		/// A card newly collected: collected and new until the book shows it.
		/// </summary>
		public void AddCard(int code_)
		{
			bool level30_;
			MemCollected.TryGetValue(code_, out level30_);
			MemCollected[code_] = level30_;

			if (!MemNewCode.Contains(code_))
			{
				MemNewCode.Add(code_);
			}
			ApplyState(code_);
		}

		/// <summary>
		/// The highest level of a collected card changed; 1 or more means it reached level 30.
		/// </summary>
		public void UpdateCard(int code_, int maxlevel_)
		{
			bool level30_;
			MemCollected.TryGetValue(code_, out level30_);
			MemCollected[code_] = level30_ || (1 <= maxlevel_);
			ApplyState(code_);
		}

		public void MercenaryNewDelete(MercenaryCollectionData data_)
		{
			if (null == data_)
			{
				return;
			}
			MemNewCode.Remove(data_.Code);
			data_.NewInsert = '0';
			ApplyState(data_.Code);
		}

		public void MercenaryNewDeleteAll()
		{
			MemNewCode.Clear();
			ApplyState();
		}

		public int GetMyMercenaryCount()
		{
			int count_ = 0;
			foreach (MercenaryCollectionData data_ in AllEntries())
			{
				if (data_.Insert == '1')
				{
					++count_;
				}
			}
			return count_;
		}

		public int GetTotalMercenaryCount()
		{
			return MemCollectionGroupA.Count + MemCollectionGroupB.Count + MemCollectionGroupC.Count + MemCollectionGroupD.Count;
		}

		/// <summary>
		/// Forgets the player's collection at logout; the book itself stays.
		/// </summary>
		public void Release()
		{
			MemCollected.Clear();
			MemNewCode.Clear();
			MemSoldierLevel30Count = 0;
			MemSoldierLevel30Name = string.Empty;
			MemSoldierLevel30WinRequest = false;
			ApplyState();
		}

		private List<MercenaryCollectionData> GetGroup(eCharAttribute attribute_)
		{
			switch (attribute_)
			{
				case eCharAttribute.GROUP_A: return MemCollectionGroupA;
				case eCharAttribute.GROUP_B: return MemCollectionGroupB;
				case eCharAttribute.GROUP_C: return MemCollectionGroupC;
				case eCharAttribute.GROUP_D: return MemCollectionGroupD;
			}
			return null;
		}

		private IEnumerable<MercenaryCollectionData> AllEntries()
		{
			foreach (MercenaryCollectionData data_ in MemCollectionGroupA) yield return data_;
			foreach (MercenaryCollectionData data_ in MemCollectionGroupB) yield return data_;
			foreach (MercenaryCollectionData data_ in MemCollectionGroupC) yield return data_;
			foreach (MercenaryCollectionData data_ in MemCollectionGroupD) yield return data_;
		}

		private void ApplyState()
		{
			foreach (MercenaryCollectionData data_ in AllEntries())
			{
				SetState(data_);
			}
		}

		private void ApplyState(int code_)
		{
			foreach (MercenaryCollectionData data_ in AllEntries())
			{
				if (data_.Code == code_)
				{
					SetState(data_);
				}
			}
		}

		private void SetState(MercenaryCollectionData data_)
		{
			bool level30_;
			bool inserted_ = MemCollected.TryGetValue(data_.Code, out level30_);
			data_.Insert = inserted_ ? '1' : '0';
			data_.Level30 = (inserted_ && level30_) ? '1' : '0';
			data_.NewInsert = MemNewCode.Contains(data_.Code) ? '1' : '0';
		}
	}
}
