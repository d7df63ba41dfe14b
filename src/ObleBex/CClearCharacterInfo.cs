using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// One team member in the dungeon result window: portrait, job, rank, level, name and an exp
	/// bar that runs from the exp at entry to the exp now, wrapping once for every level gained.
	/// </summary>
	public class CClearCharacterInfo
	{
		/// <summary>
		/// Seconds one bar run takes; split across the wraps when levels were gained.
		/// </summary>
		private const float RUN_TIME = 3.0f;
		private const byte NO_OVERBREAK = 100;

		private GameObject MemRoot;
		private UITexture MemTexture;
		private UILabel MemEnchant;
		private UILabel MemSlotLevel;
		private UIImagesIcon MemJob;
		private UIImagesIcon MemRank;
		private UILabel MemLevel;
		private UILabel MemName;
		private UISprite MemExp;
		private UILabel MemExpText;

		private float MemStartValue;
		private float MemLastValue;
		private float MemSpeed;
		private float MemTime;
		private bool MemIsLevelup;
		private int MemCurrentLevel;
		private int MemCurrentOverbreak;

		public CClearCharacterInfo(Transform root_)
		{
			if (null == root_)
			{
				return;
			}

			MemRoot = root_.gameObject;
			MemTexture = Find<UITexture>(root_, "CharSlot/Img");
			MemEnchant = Find<UILabel>(root_, "CharSlot/Enchant");
			MemSlotLevel = Find<UILabel>(root_, "CharSlot/Level");
			MemJob = Find<UIImagesIcon>(root_, "CharSlot/Job");
			MemRank = Find<UIImagesIcon>(root_, "CharSlot/Rank");
			MemLevel = Find<UILabel>(root_, "Level");
			MemName = Find<UILabel>(root_, "Name");
			MemExp = Find<UISprite>(root_, "ExpBar");
			MemExpText = Find<UILabel>(root_, "ExpText");

			DefaultSet();
		}

		internal static T Find<T>(Transform root_, string path_) where T : Component
		{
			Transform child = root_.FindChild(path_);
			return (null == child) ? null : child.GetComponent<T>();
		}

		/// <summary>
		/// level_ is the level at entry; startvalue_ the bar at entry and lastvalue_ the bar now
		/// plus one per level gained (gap_ levels). rank_ -1 hides the rank (the hero). An
		/// overbreak_ other than 100 caps the level at 30 + overbreak_.
		/// </summary>
		public void SetData(int enchant_, int job_, int level_, int rank_, int texnum_, string name_, float startvalue_, float lastvalue_, bool islevelup_, float gap_, byte overbreak_)
		{
			if (null == MemRoot)
			{
				return;
			}

			MemRoot.SetActive(true);

			MemCurrentLevel = level_;
			MemCurrentOverbreak = overbreak_;

			if (null != MemEnchant)
			{
				MemEnchant.text = (0 == enchant_) ? string.Empty : "+" + enchant_;
			}

			if (null != MemTexture)
			{
				MemTexture.sellectTextureNum = texnum_;
			}

			if (null != MemJob)
			{
				MemJob.sellectIconNum = job_;
			}

			if (null != MemRank)
			{
				MemRank.gameObject.SetActive(0 <= rank_);
				if (0 <= rank_)
				{
					MemRank.sellectIconNum = rank_;
				}
			}

			SetLevelText();

			if (null != MemName)
			{
				MemName.text = name_;
			}

			if (IsMaxLevel())
			{
				SetExp(1.0f, "Max");
			}
			else
			{
				SetExp(startvalue_, null);
			}

			MemStartValue = startvalue_;
			MemLastValue = lastvalue_;
			MemTime = 0.0f;
			MemIsLevelup = islevelup_;
			MemSpeed = MemIsLevelup ? RUN_TIME / (gap_ + 1.0f) : RUN_TIME;
		}

		/// <summary>
		/// An empty team slot.
		/// </summary>
		public void DefaultSet()
		{
			MemStartValue = 0.0f;
			MemLastValue = 0.0f;
			MemSpeed = RUN_TIME;
			MemTime = 0.0f;
			MemIsLevelup = false;
			MemCurrentLevel = 0;
			MemCurrentOverbreak = NO_OVERBREAK;

			if (null != MemEnchant)
			{
				MemEnchant.text = string.Empty;
			}
			if (null != MemTexture)
			{
				MemTexture.sellectTextureNum = 0;
			}
			if (null != MemSlotLevel)
			{
				MemSlotLevel.text = string.Empty;
			}
			if (null != MemLevel)
			{
				MemLevel.text = string.Empty;
			}
			if (null != MemName)
			{
				MemName.text = string.Empty;
			}
			if (null != MemRank)
			{
				MemRank.gameObject.SetActive(false);
			}
			SetExp(0.0f, string.Empty);
		}

		/// <summary>
		/// Runs the exp bar; called every frame while the result window counts up.
		/// </summary>
		public void Update()
		{
			if (null == MemName || string.Empty == MemName.text)
			{
				return;
			}

			if (MemSpeed <= MemTime)
			{
				return;
			}

			MemTime += Time.deltaTime;

			if (IsMaxLevel())
			{
				SetExp(1.0f, "Max");
				return;
			}

			if (false == MemIsLevelup)
			{
				float value = MemStartValue + (MemLastValue - MemStartValue) * Mathf.Min(1.0f, MemTime / MemSpeed);
				SetExp(value, null);
				return;
			}

			// Each full bar is one level: the bar restarts at 0 and the target drops by one, until
			// less than a level is left.
			float fill = MemStartValue + (1.0f - MemStartValue) * Mathf.Min(1.0f, MemTime / MemSpeed);
			if (1.0f <= fill)
			{
				++MemCurrentLevel;
				SetLevelText();

				MemStartValue = 0.0f;
				MemLastValue -= 1.0f;
				MemTime = 0.0f;
				MemIsLevelup = (1.0f <= MemLastValue);

				SetExp(IsMaxLevel() ? 1.0f : 0.0f, IsMaxLevel() ? "Max" : null);
				return;
			}

			SetExp(fill, null);
		}

		private bool IsMaxLevel()
		{
			if (NO_OVERBREAK != MemCurrentOverbreak)
			{
				return (30 + MemCurrentOverbreak) <= MemCurrentLevel;
			}
			return COtherConstValue.CharacterMaxLevel <= MemCurrentLevel;
		}

		private void SetLevelText()
		{
			if (null != MemLevel)
			{
				MemLevel.text = "LV." + MemCurrentLevel;
			}
			if (null != MemSlotLevel)
			{
				MemSlotLevel.text = "LV." + MemCurrentLevel;
			}
		}

		/// <summary>
		/// text_ null shows the fill in percent.
		/// </summary>
		private void SetExp(float fill_, string text_)
		{
			if (null != MemExp)
			{
				MemExp.fillAmount = fill_;
			}
			if (null != MemExpText)
			{
				MemExpText.text = (null != text_) ? text_ : Mathf.Floor(fill_ * 100.0f).ToString("F0") + "%";
			}
		}
	}
}
