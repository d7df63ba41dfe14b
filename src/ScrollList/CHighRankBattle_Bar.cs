/*
 * Fills one rank battle ranking row from a _sRankingUsers record. FindObject looks up the five
 * widgets once, on the first SetData. Each widget is filled only if it was found, so a prefab that
 * lacks one just skips that field.
 */
using UnityEngine;
using ObleBex;

namespace ScrollList
{
	/// <summary>
	/// One row of the rank battle's top ranking: rank, job, level, name and score.
	/// </summary>
	public class CHighRankBattle_Bar : cUIScrollListBase
	{
		private UILabel MemRank;
		private UIImagesIcon MemJob;
		private UILabel MemLevel;
		private UILabel MemName;
		private UILabel MemScore;
		private bool MemIsFind = false;

		private void FindObject()
		{
			MemRank = CClearCharacterInfo.Find<UILabel>(transform, "Rank");
			MemJob = CClearCharacterInfo.Find<UIImagesIcon>(transform, "Job");
			MemLevel = CClearCharacterInfo.Find<UILabel>(transform, "Level");
			MemName = CClearCharacterInfo.Find<UILabel>(transform, "Name");
			MemScore = CClearCharacterInfo.Find<UILabel>(transform, "Score");
			MemIsFind = true;
		}

		public void SetData(_sRankingUsers data_)
		{
			if (false == MemIsFind)
			{
				FindObject();
			}

			if (null != MemRank)
			{
				// Rank and score numbers are followed by entries 1776 and 1770 of the game text
				// table.
				MemRank.text = data_.MemRank.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1776);
			}
			if (null != MemJob)
			{
				// Job codes are 1-based, the icons 0-based.
				MemJob.sellectIconNum = data_.MemJobCode - 1;
			}
			if (null != MemLevel)
			{
				MemLevel.text = "Lv." + data_.MemLevel;
			}
			if (null != MemName)
			{
				MemName.text = (null == data_.MemName) ? string.Empty : data_.MemName;
			}
			if (null != MemScore)
			{
				MemScore.text = data_.MemScore + COtherGameTextXml.GetInstance.GetGameTextData(1770);
			}
		}
	}
}
