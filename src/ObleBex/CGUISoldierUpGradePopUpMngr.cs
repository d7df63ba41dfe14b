using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Drives the soldier result popup ("SoldierEftPopUpWin") shown after an enchant, a combine, a
	/// breakthrough or a gacha draw: what it shows, the stats before the enchant, and the model of
	/// the soldier, loaded while the popup updates and placed on its ModelPosition.
	/// </summary>
	public class CGUISoldierUpGradePopUpMngr
	{
		public const string PopUpWinName = "SoldierEftPopUpWin";

		/// <summary>
		/// ON asks for the model, LOAD means it is shown.
		/// </summary>
		public enum eCharacterLoadState
		{
			NONE = 0,
			ON,
			LOAD,
		}

		private static CGUISoldierUpGradePopUpMngr Instance;

		private CSoldierUpGradePopUpData MemData = new CSoldierUpGradePopUpData();

		// Stats of the soldier before the enchant, set by the enchant window.
		private int MemHp = 0;
		private int MemAttack = 0;
		private int MemDefense = 0;

		private GameObject MemModel = null;
		private bool MemModelLoadState = false;
		private bool MemModelActive = true;

		public GameObject MemModelPosition = null;
		public eCharacterLoadState MemInvenCharLoadState = eCharacterLoadState.NONE;

		public static CGUISoldierUpGradePopUpMngr GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CGUISoldierUpGradePopUpMngr();
				}
				return Instance;
			}
		}

		public CSoldierUpGradePopUpData GetData()
		{
			return MemData;
		}

		public eUpGradePopUpState GetState()
		{
			return MemData.MemState;
		}

		/// <summary>
		/// Opens the popup on an owned soldier's result.
		/// </summary>
		public void OpenPopUp(eUpGradePopUpState state_, CSoldierDataBase soldier_)
		{
			MemData.MemState = state_;
			MemData.MemSoldier = soldier_;
			MemData.MemSoldierBase = (null == soldier_) ? null : soldier_.mercenaryBase_;
			Open();
		}

		/// <summary>
		/// Opens the popup on a drawn mercenary. Its model stays hidden until ActiveModel(true).
		/// </summary>
		public void OpenPopUp(eUpGradePopUpState state_, CMercenaryBase soldier_)
		{
			MemData.MemState = state_;
			MemData.MemSoldier = null;
			MemData.MemSoldierBase = soldier_;
			Open();
		}

		private void Open()
		{
			InvenModelDestroy();
			MemModelActive = (MemData.MemState != eUpGradePopUpState.SoldierGacha);
			MemInvenCharLoadState = eCharacterLoadState.ON;
			CNGUIMngr.GetInstance.OpenGUI(PopUpWinName);
		}

		public void SetSoldierData(int hp_, int attack_, int defense_)
		{
			MemHp = hp_;
			MemAttack = attack_;
			MemDefense = defense_;
		}

		public int GetHp()
		{
			return MemHp;
		}

		public int GetAttack()
		{
			return MemAttack;
		}

		public int GetDefense()
		{
			return MemDefense;
		}

		/// <summary>
		/// True once the model of the current popup is loaded.
		/// </summary>
		public bool GetModelLoadState()
		{
			return MemModelLoadState;
		}

		public void ActiveModel(bool active_)
		{
			MemModelActive = active_;
			if (null != MemModel)
			{
				MemModel.SetActive(active_);
			}
		}

		public void ActivePopupWin(bool active_)
		{
			CUI_SoldierUpGradePopUp win_ = GetWin();
			if (null != win_)
			{
				win_.ActiveWin(active_);
			}
		}

		/// <summary>
		/// Called every frame by the popup: while a model is asked for, polls the loader and places
		/// the model once its assets are in.
		/// </summary>
		public void InvenCharacterUpDate()
		{
			if (MemInvenCharLoadState != eCharacterLoadState.ON || null != MemModel)
			{
				return;
			}

			CMercenaryBase base_ = MemData.MemSoldierBase;
			if (null == base_ && null != MemData.MemSoldier)
			{
				base_ = COtherXMLParser.GetInstance.GetMercenaryData(MemData.MemSoldier.code_);
			}
			if (null == base_)
			{
				return;
			}

			if (CLoadCharacterManager.GetInstace.AnotherCharacterLoad(base_.MemId, eWorldType.LIST) < 1.0f)
			{
				return;
			}

			MemModel = CLoadCharacterManager.GetInstace.GetAnotherCharacter(base_.MemId, eWorldType.LIST);
			if (null == MemModel)
			{
				return;
			}

			if (null != MemModelPosition)
			{
				MemModel.transform.parent = MemModelPosition.transform;
				MemModel.transform.position = new Vector3(MemModelPosition.transform.position.x,
					MemModelPosition.transform.position.y + base_.MemInvenHeight,
					MemModelPosition.transform.position.z);
			}
			MemModel.transform.localScale = new Vector3(base_.MemTownScale, base_.MemTownScale, base_.MemTownScale);
			MemModel.transform.localRotation = new Quaternion(0, 180, 0, 0);

			AnimationSupport animation_ = MemModel.GetComponent<AnimationSupport>();
			if (null != animation_)
			{
				animation_.SetWaitOnePlay();
			}

			foreach (Transform child_ in MemModel.GetComponentsInChildren<Transform>(true))
			{
				child_.gameObject.layer = (int)LAYER.DEFUALT;
			}

			MemModel.SetActive(MemModelActive);
			MemInvenCharLoadState = eCharacterLoadState.LOAD;
			MemModelLoadState = true;

			CUI_SoldierUpGradePopUp win_ = GetWin();
			if (null != win_)
			{
				win_.RotationOn(MemModel);
			}
		}

		/// <summary>
		/// Removes the shown model; the next open loads it again.
		/// </summary>
		public void InvenModelDestroy()
		{
			if (null != MemModel)
			{
				GameObject.Destroy(MemModel);
				MemModel = null;
			}
			MemModelLoadState = false;
			MemInvenCharLoadState = eCharacterLoadState.NONE;
		}

		/// <summary>
		/// Releases the loaded mercenary assets as well.
		/// </summary>
		public void InvenModelAssetDestroy()
		{
			InvenModelDestroy();
			CLoadCharacterManager.GetInstace.MercenaryAssetClear();
		}

		private CUI_SoldierUpGradePopUp GetWin()
		{
			if (!CNGUIMngr.GetInstance.MemGUIList.ContainsKey(PopUpWinName))
			{
				return null;
			}
			return CNGUIMngr.GetInstance.MemGUIList[PopUpWinName] as CUI_SoldierUpGradePopUp;
		}
	}
}
