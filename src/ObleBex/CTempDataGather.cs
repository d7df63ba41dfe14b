using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// Values the game keeps outside its tables.
	/// </summary>
	public class CTempDataGather
	{
		/// <summary>
		/// Honour paid to revive in the Tower of Ghosts (outside it a revival costs 5 cash).
		/// </summary>
		public const int REVIVAL_TOWEROFGHOST_DG = 10;

		/// <summary>
		/// Number of mercenaries that fight beside the hero in the tutorial.
		/// </summary>
		public const int TUTORIAL_MERCENARY_COUNT = 3;

		/// <summary>
		/// The tutorial team of a hero of job jobcode_: one mercenary of each other job, the lowest
		/// rank and then the lowest code of that job in the mercenary table. The array always has
		/// TUTORIAL_MERCENARY_COUNT entries; a job the table lacks leaves 0, which no table row uses.
		/// </summary>
		public static int[] GET_TUTORIAL_MERCENARY_BY_JOB(int jobcode_)
		{
			int[] result_ = new int[TUTORIAL_MERCENARY_COUNT];
			List<CMercenaryBase> table_ = COtherXMLParser.GetInstance.MemMercenaryBase;
			if (null == table_)
			{
				return result_;
			}

			int index_ = 0;
			for (uint job_ = 1; job_ <= 4 && index_ < result_.Length; ++job_)
			{
				if (job_ == jobcode_)
				{
					continue;
				}

				CMercenaryBase pick_ = null;
				foreach (CMercenaryBase data_ in table_)
				{
					if (data_.MemJobCode != job_)
					{
						continue;
					}
					if (pick_ == null
						|| data_.MemRank < pick_.MemRank
						|| (data_.MemRank == pick_.MemRank && data_.MemId < pick_.MemId))
					{
						pick_ = data_;
					}
				}

				if (pick_ != null)
				{
					result_[index_++] = pick_.MemId;
				}
			}
			return result_;
		}
	}
}
