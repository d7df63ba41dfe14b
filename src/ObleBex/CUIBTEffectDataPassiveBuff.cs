using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The passive buff texts shown over a fighter as a battle starts: one line per buff text,
	/// coloured by the team the buff helps (blue for the player's side, red for the enemy's).
	/// Built from the "BuffInfoText" prefab; CBattleUIEffectManager pools and reuses it.
	/// </summary>
	public class CUIBTEffectDataPassiveBuff : IBattleUIEffect
	{
		private GameObject MemEffectBattleUI = null;
		private GameObject MemEffectBattleAni = null;
		private UILabel MemEffectBattleUILabel = null;
		private Vector3 MemPosition = Vector3.zero;

		public CUIBTEffectDataPassiveBuff()
		{
		}

		/// <summary>
		/// A single text at position_.
		/// </summary>
		public bool Create(Vector3 position_, string value_, eDamageState effctState_)
		{
			Dictionary<string, CPassiveSkill.eTargetTeam> list = new Dictionary<string, CPassiveSkill.eTargetTeam>();
			list.Add(value_, CPassiveSkill.eTargetTeam.MYTEAM);
			return Create(position_, list, effctState_);
		}

		/// <summary>
		/// False when the prefab can not be made.
		/// </summary>
		public bool Create(Vector3 position_, Dictionary<string, CPassiveSkill.eTargetTeam> skillList_, eDamageState effctState_)
		{
			Object origin = CNGUIMngr.GetInstance.LoadPrefab("BuffInfoText");
			if (null == origin)
			{
				return false;
			}

			MemEffectBattleUI = Object.Instantiate(origin) as GameObject;
			if (null == MemEffectBattleUI)
			{
				return false;
			}

			MemEffectBattleAni = (0 < MemEffectBattleUI.transform.childCount) ? MemEffectBattleUI.transform.GetChild(0).gameObject : MemEffectBattleUI;
			MemEffectBattleUILabel = MemEffectBattleAni.GetComponentInChildren<UILabel>();

			Initalize(position_, skillList_);
			return true;
		}

		public void Initalize(Vector3 position_, Dictionary<string, CPassiveSkill.eTargetTeam> skillList_)
		{
			if (null == MemEffectBattleUI)
			{
				return;
			}

			MemPosition = position_;

			if (null != MemEffectBattleUILabel)
			{
				string text = string.Empty;
				foreach (KeyValuePair<string, CPassiveSkill.eTargetTeam> skill in skillList_)
				{
					// NGUI colour tags: the player's side in blue, the enemy's in red.
					string color = (CPassiveSkill.eTargetTeam.ENEMY == skill.Value) ? "[FF5050]" : "[4AB4FF]";
					if (0 < text.Length)
					{
						text += "\n";
					}
					text += color + skill.Key + "[-]";
				}

				MemEffectBattleUILabel.text = text;
			}

			CNickNameManager.GetInstance.ConvertPosToCameraNick(MemEffectBattleUI, MemPosition);

			MemEffectBattleUI.SetActive(true);
			MemEffectBattleUI.transform.localScale = Vector3.one;
			MemEffectBattleAni.transform.localScale = Vector3.one;

			Animation ani = MemEffectBattleAni.GetComponent<Animation>();
			if (null != ani)
			{
				AnimationClip clip = ani.GetClip("PassiveAni");
				if (null != clip)
				{
					ani.clip = clip;
				}
				ani.Play();
			}
		}

		/// <summary>
		/// True once the text has finished (its animation stopped).
		/// </summary>
		public bool Update()
		{
			if (null == MemEffectBattleUI)
			{
				return true;
			}

			Animation ani = MemEffectBattleAni.GetComponent<Animation>();
			if (null == ani || false == ani.isPlaying)
			{
				return true;
			}

			CNickNameManager.GetInstance.ConvertPosToCameraNick(MemEffectBattleUI, MemPosition);
			return false;
		}

		public bool IsPlaying()
		{
			if (null == MemEffectBattleUI)
			{
				return false;
			}
			return MemEffectBattleUI.activeSelf;
		}

		public void Clear()
		{
			if (null == MemEffectBattleUI)
			{
				return;
			}

			MemEffectBattleUI.transform.localScale = Vector3.one;
			MemEffectBattleUI.SetActive(false);
		}

		public void Destroy()
		{
			if (null != MemEffectBattleUI)
			{
				Object.Destroy(MemEffectBattleUI);
				MemEffectBattleUI = null;
				MemEffectBattleAni = null;
				MemEffectBattleUILabel = null;
			}
		}
	}
}
