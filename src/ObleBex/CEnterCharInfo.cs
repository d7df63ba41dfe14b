using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// One team member slot of the dungeon entry window: portrait, job, rank, level and enchant.
	/// An empty slot hides its contents.
	/// </summary>
	public class CEnterCharInfo
	{
		private GameObject MemRoot;
		private UITexture MemTexture;
		private UIImagesIcon MemJob;
		private UIImagesIcon MemRank;
		private UILabel MemLevel;
		private UILabel MemEnchant;

		/// <summary>
		/// clickdelegate_, when given, is called on a click on the slot.
		/// </summary>
		public CEnterCharInfo(Transform slot_, UIEventListener.VoidDelegate clickdelegate_)
		{
			if (null == slot_)
			{
				return;
			}

			MemRoot = slot_.gameObject;
			MemTexture = CClearCharacterInfo.Find<UITexture>(slot_, "Img");
			MemJob = CClearCharacterInfo.Find<UIImagesIcon>(slot_, "Job");
			MemRank = CClearCharacterInfo.Find<UIImagesIcon>(slot_, "Rank");
			MemLevel = CClearCharacterInfo.Find<UILabel>(slot_, "Level");
			MemEnchant = CClearCharacterInfo.Find<UILabel>(slot_, "Enchant");

			if (null != clickdelegate_)
			{
				UIEventListener.Get(MemRoot).onClick = clickdelegate_;
			}
		}

		/// <summary>
		/// rank_ -1 hides the rank (the hero); isactive_ false shows an empty slot.
		/// </summary>
		public void SetData(int enchant_, int job_, int level_, int rank_, int texnum_, bool isactive_)
		{
			if (null == MemRoot)
			{
				return;
			}

			if (null != MemTexture)
			{
				MemTexture.sellectTextureNum = isactive_ ? texnum_ : 0;
				MemTexture.gameObject.SetActive(isactive_);
			}

			if (null != MemJob)
			{
				MemJob.gameObject.SetActive(isactive_);
				MemJob.sellectIconNum = job_;
			}

			if (null != MemRank)
			{
				MemRank.gameObject.SetActive(isactive_ && 0 <= rank_);
				if (0 <= rank_)
				{
					MemRank.sellectIconNum = rank_;
				}
			}

			if (null != MemLevel)
			{
				MemLevel.text = isactive_ ? "Lv." + level_ : string.Empty;
			}

			if (null != MemEnchant)
			{
				MemEnchant.text = (isactive_ && 0 < enchant_) ? "+" + enchant_ : string.Empty;
			}
		}
	}
}
