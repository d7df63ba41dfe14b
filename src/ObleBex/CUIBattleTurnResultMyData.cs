using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// One member of the player's team in the battle panel (MySlot, SoldierSlot0..2): the portrait
	/// that is clicked for a normal attack and the skill buttons under it (Skill0, Skill1). The
	/// portrait lights up when the member's turn comes, tints red when hit, and shows the Die
	/// mark. It also serves as the comparer that orders the members by slot name.
	/// </summary>
	public class CUIBattleTurnResultMyData : IComparer
	{
		private const float FLASH_TIME = 0.5f;
		private const float DAMAGE_TIME = 0.23f;

		public ulong MemCharID;
		public ushort MemNormalSkillCode;

		public List<CUIBattleTurnResultMyDataSkill> MemUISkillList;

		private GameObject MemRoot;
		private GameObject MemFace;
		private UITexture MemImage;
		private UISprite MemFlash;
		private UILabel MemLevel;
		private UILabel MemEnchant;
		private UIImagesIcon MemRank;
		private GameObject MemDied;
		private GameObject MemSkillSelectedEffect;
		private GameObject MemSkillTouchEffect;

		private bool MemIsTurnOn;
		private bool MemIsDied;
		private bool MemIsDamage;
		private float MemDamageTime;
		private float MemFlashTime;

		private Color MemColorTurnOff = new Color(0.4f, 0.4f, 0.4f);

		public CUIBattleTurnResultMyData()
		{
			MemUISkillList = new List<CUIBattleTurnResultMyDataSkill>();
		}

		public CUIBattleTurnResultMyData(Transform root_)
		{
			MemUISkillList = new List<CUIBattleTurnResultMyDataSkill>();
			MemCharID = 0;
			MemNormalSkillCode = 0;

			if (null == root_)
			{
				return;
			}

			MemRoot = root_.gameObject;

			Transform face = root_.FindChild("Face");
			MemFace = (null == face) ? MemRoot : face.gameObject;

			MemImage = CClearCharacterInfo.Find<UITexture>(MemFace.transform, "b_Tex");
			MemFlash = CClearCharacterInfo.Find<UISprite>(MemFace.transform, "Flash");
			MemLevel = CClearCharacterInfo.Find<UILabel>(MemFace.transform, "level");
			MemEnchant = CClearCharacterInfo.Find<UILabel>(MemFace.transform, "enchant");
			MemRank = CClearCharacterInfo.Find<UIImagesIcon>(MemFace.transform, "rank");

			Transform died = MemFace.transform.FindChild("Die");
			MemDied = (null == died) ? null : died.gameObject;

			for (int i = 0; i < 2; ++i)
			{
				Transform skill = root_.FindChild("Skill" + i);
				if (null == skill)
				{
					continue;
				}
				MemUISkillList.Add(new CUIBattleTurnResultMyDataSkill(skill));
			}

			SetFlash(false);
			if (null != MemDied)
			{
				MemDied.SetActive(false);
			}
			TurnOff();
		}

		public int Compare(object a_, object b_)
		{
			CUIBattleTurnResultMyData a = a_ as CUIBattleTurnResultMyData;
			CUIBattleTurnResultMyData b = b_ as CUIBattleTurnResultMyData;

			if (null == a || null == b || null == a.MemRoot || null == b.MemRoot)
			{
				return -1;
			}

			return String.Compare(a.MemRoot.name, b.MemRoot.name);
		}

		/// <summary>
		/// A click on the portrait hands this member to delegate_ as the event's data.
		/// </summary>
		public void InitData(UIEventListener.VoidDelegate delegate_)
		{
			if (null == MemFace)
			{
				return;
			}

			UIEventListener listener = UIEventListener.Get(MemFace);
			listener.onClick = delegate_;
			listener.parameter = this;
		}

		public void SetData(int imagenum_, ulong charid_, byte level_, eMercenartRank rank_, byte enchant_, ushort normalskillcode_)
		{
			MemCharID = charid_;
			MemNormalSkillCode = normalskillcode_;
			MemIsDied = false;

			if (null != MemImage)
			{
				MemImage.sellectTextureNum = imagenum_;
			}

			if (null != MemLevel)
			{
				MemLevel.gameObject.SetActive(0 != level_);
				MemLevel.text = "Lv." + level_;
			}

			if (null != MemEnchant)
			{
				MemEnchant.gameObject.SetActive(0 != enchant_);
				MemEnchant.text = "+" + enchant_;
			}

			if (null != MemRank)
			{
				MemRank.gameObject.SetActive(eMercenartRank.NONE != rank_);
				MemRank.sellectIconNum = (int)rank_ - 1;
			}

			if (null != MemDied)
			{
				MemDied.SetActive(false);
			}

			TurnOff();
		}

		public void Hide(bool ishide_)
		{
			if (null != MemRoot)
			{
				MemRoot.SetActive(!ishide_);
			}
		}

		public bool IsTurnOn()
		{
			return MemIsTurnOn;
		}

		/// <summary>
		/// The member's turn came: the portrait lights up and flashes until it is chosen.
		/// </summary>
		public void TurnOnChar()
		{
			if (MemIsDied)
			{
				return;
			}

			MemIsTurnOn = true;
			SetImageColor(Color.white);
			SetFlash(true);
		}

		/// <summary>
		/// The member's turn came in auto mode: the portrait lights up without the flash, since the
		/// battle picks the attack.
		/// </summary>
		public void AutoTurnOnChar()
		{
			if (MemIsDied)
			{
				return;
			}

			MemIsTurnOn = true;
			SetImageColor(Color.white);
			SetFlash(false);
		}

		public void TurnOnSkillList()
		{
			if (MemIsDied)
			{
				return;
			}

			SkillListOn();
		}

		public void TurnOff()
		{
			MemIsTurnOn = false;
			SetFlash(false);
			SetImageColor(MemColorTurnOff);
		}

		public void SkillListOn()
		{
			foreach (CUIBattleTurnResultMyDataSkill skill in MemUISkillList)
			{
				skill.Show(true);
			}
		}

		public void SkillListOff()
		{
			foreach (CUIBattleTurnResultMyDataSkill skill in MemUISkillList)
			{
				skill.Show(false);
			}
		}

		/// <summary>
		/// The member starts its attack with skillcode_: the turn is over and a skill used starts
		/// its cool time.
		/// </summary>
		public void UseSkillOff(ushort skillcode_)
		{
			TurnOff();
			SkillListOff();
			StartCoolTime(skillcode_);
		}

		/// <summary>
		/// The attack with skillcode_ is over: the skill's cool time runs from now, as the battle's
		/// own skill timer does.
		/// </summary>
		public void UsedSkillOff(ushort skillcode_)
		{
			TurnOff();
			StartCoolTime(skillcode_);
		}

		private void StartCoolTime(ushort skillcode_)
		{
			foreach (CUIBattleTurnResultMyDataSkill skill in MemUISkillList)
			{
				if (skill.MemSkillCode == skillcode_ && 0 != skillcode_)
				{
					skill.StartCoolTime();
				}
			}
		}

		public void DamageTarget()
		{
			if (MemIsDied)
			{
				return;
			}

			MemIsDamage = true;
			MemDamageTime = 0.0f;
		}

		public void DieTarget()
		{
			MemIsDied = true;
			MemIsDamage = false;
			TurnOff();
			SkillListOff();
			CloseSkillEffect();

			if (null != MemDied)
			{
				MemDied.SetActive(true);
			}
		}

		public void RevivalTarget()
		{
			MemIsDied = false;
			MemIsDamage = false;
			TurnOff();

			if (null != MemDied)
			{
				MemDied.SetActive(false);
			}
		}

		public void Update()
		{
			if (null != MemFlash && MemFlash.gameObject.activeSelf)
			{
				// The flash fades in and out over FLASH_TIME.
				MemFlashTime += Time.deltaTime;
				if (FLASH_TIME <= MemFlashTime)
				{
					MemFlashTime = 0.0f;
				}
				float half = FLASH_TIME * 0.5f;
				float alpha = (MemFlashTime < half) ? (MemFlashTime / half) : (1.0f - ((MemFlashTime - half) / half));
				MemFlash.color = new Color(MemFlash.color.r, MemFlash.color.g, MemFlash.color.b, alpha);
			}

			if (MemIsDamage)
			{
				MemDamageTime += Time.deltaTime;
				if (DAMAGE_TIME <= MemDamageTime)
				{
					MemIsDamage = false;
					MemDamageTime = 0.0f;
					SetImageColor(MemIsTurnOn ? Color.white : MemColorTurnOff);
				}
				else
				{
					float red = 1.0f - (MemDamageTime / DAMAGE_TIME);
					SetImageColor(new Color(1.0f, 1.0f - red, 1.0f - red));
				}
			}

			foreach (CUIBattleTurnResultMyDataSkill skill in MemUISkillList)
			{
				skill.Update();
			}
		}

		/// <summary>
		/// The member's own selection and touch effects, hidden until shown.
		/// </summary>
		public void CreateSkillSelectedEffect()
		{
			if (null == MemSkillSelectedEffect)
			{
				MemSkillSelectedEffect = CreateEffect("Effect/00.Prefabs_all/05. UI_New/hfx-ui-skill-ready01");
			}
		}

		public void CreateSkillTouchEffect()
		{
			if (null == MemSkillTouchEffect)
			{
				MemSkillTouchEffect = CreateEffect("Effect/00.Prefabs_all/05. UI_New/hfx-ui-skill-touch01");
			}
		}

		private GameObject CreateEffect(string path_)
		{
			if (null == MemFace)
			{
				return null;
			}

			UnityEngine.Object origin = Resources.Load(path_);
			if (null == origin)
			{
				return null;
			}

			GameObject effect = UnityEngine.Object.Instantiate(origin) as GameObject;
			if (null == effect)
			{
				return null;
			}

			effect.transform.parent = MemFace.transform;
			effect.transform.localPosition = Vector3.zero;
			effect.SetActive(false);
			return effect;
		}

		public void CloseSkillEffect()
		{
			if (null != MemSkillSelectedEffect)
			{
				MemSkillSelectedEffect.SetActive(false);
			}

			if (null != MemSkillTouchEffect)
			{
				MemSkillTouchEffect.SetActive(false);
			}
		}

		/// <summary>
		/// Position of the portrait in the battle panel, for the selection effect.
		/// </summary>
		public Vector3 GetPosition()
		{
			if (null == MemRoot)
			{
				return Vector3.zero;
			}

			Vector3 position = MemRoot.transform.localPosition;
			if (null != MemFace && MemFace != MemRoot)
			{
				position += MemFace.transform.localPosition;
			}
			return position;
		}

		public GameObject GetTutorialFaceData()
		{
			return MemFace;
		}

		/// <summary>
		/// Empties the slot (the member left the team).
		/// </summary>
		public void Clear()
		{
			MemCharID = 0;
			MemNormalSkillCode = 0;
			MemIsDied = false;
			MemIsDamage = false;

			if (null != MemImage)
			{
				MemImage.sellectTextureNum = 0;
			}
			if (null != MemLevel)
			{
				MemLevel.gameObject.SetActive(false);
			}
			if (null != MemEnchant)
			{
				MemEnchant.gameObject.SetActive(false);
			}
			if (null != MemRank)
			{
				MemRank.gameObject.SetActive(false);
			}
			if (null != MemDied)
			{
				MemDied.SetActive(false);
			}

			foreach (CUIBattleTurnResultMyDataSkill skill in MemUISkillList)
			{
				skill.Clear();
			}

			TurnOff();
			CloseSkillEffect();
		}

		public void Release()
		{
			if (null != MemSkillSelectedEffect)
			{
				UnityEngine.Object.Destroy(MemSkillSelectedEffect);
				MemSkillSelectedEffect = null;
			}

			if (null != MemSkillTouchEffect)
			{
				UnityEngine.Object.Destroy(MemSkillTouchEffect);
				MemSkillTouchEffect = null;
			}

			foreach (CUIBattleTurnResultMyDataSkill skill in MemUISkillList)
			{
				skill.Release();
			}
			MemUISkillList.Clear();

			MemRoot = null;
			MemFace = null;
			MemImage = null;
			MemFlash = null;
			MemLevel = null;
			MemEnchant = null;
			MemRank = null;
			MemDied = null;
		}

		private void SetFlash(bool isflash_)
		{
			MemFlashTime = 0.0f;
			if (null != MemFlash)
			{
				MemFlash.gameObject.SetActive(isflash_);
			}
		}

		private void SetImageColor(Color color_)
		{
			if (null != MemImage)
			{
				MemImage.color = color_;
			}
		}
	}
}
