using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// One skill button under a team member's portrait: the skill's icon and its cool time. A
	/// skill cools down for MemTotalCoolTime seconds after it was used; the cover shrinks as the
	/// time runs and the button can not be chosen meanwhile.
	/// </summary>
	public class CUIBattleTurnResultMyDataSkill
	{
		public ulong MemCharID;
		public ushort MemSkillCode;
		public float MemTotalCoolTime;

		private GameObject MemRoot;
		private UITexture MemImage;
		private UISprite MemCoolCover;
		private float MemCoolTime;
		private bool MemIsCoolTime;

		public CUIBattleTurnResultMyDataSkill(Transform root_)
		{
			MemCharID = 0;
			MemSkillCode = 0;
			MemTotalCoolTime = 0.0f;
			MemCoolTime = 0.0f;
			MemIsCoolTime = false;

			if (null == root_)
			{
				return;
			}

			MemRoot = root_.gameObject;

			Transform image = root_.FindChild("b_Tex");
			MemImage = (null == image) ? root_.GetComponent<UITexture>() : image.GetComponent<UITexture>();

			Transform cover = root_.FindChild("CoolTime");
			MemCoolCover = (null == cover) ? null : cover.GetComponent<UISprite>();

			SetCover(0.0f);
		}

		/// <summary>
		/// A click hands this button to delegate_ as the event's data.
		/// </summary>
		public void InitData(UIEventListener.VoidDelegate delegate_)
		{
			if (null == MemRoot)
			{
				return;
			}

			UIEventListener listener = UIEventListener.Get(MemRoot);
			listener.onClick = delegate_;
			listener.parameter = this;
		}

		public void SetImageNum(int num_)
		{
			if (null != MemImage)
			{
				MemImage.sellectTextureNum = num_;
			}
		}

		/// <summary>
		/// Starts (or restarts) the cool time.
		/// </summary>
		public void StartCoolTime()
		{
			MemCoolTime = 0.0f;
			MemIsCoolTime = (0.0f < MemTotalCoolTime);
			SetCover(MemIsCoolTime ? 1.0f : 0.0f);
		}

		public void ClearCoolTime()
		{
			MemCoolTime = 0.0f;
			MemIsCoolTime = false;
			SetCover(0.0f);
		}

		public bool IsCoolTimeing()
		{
			return MemIsCoolTime;
		}

		public void Update()
		{
			if (false == MemIsCoolTime)
			{
				return;
			}

			MemCoolTime += Time.deltaTime;
			if (MemTotalCoolTime <= MemCoolTime)
			{
				ClearCoolTime();
				return;
			}

			SetCover(1.0f - (MemCoolTime / MemTotalCoolTime));
		}

		private void SetCover(float fill_)
		{
			if (null == MemCoolCover)
			{
				return;
			}

			MemCoolCover.fillAmount = fill_;
			MemCoolCover.gameObject.SetActive(0.0f < fill_);
		}

		public void Show(bool isshow_)
		{
			if (null != MemRoot)
			{
				MemRoot.SetActive(isshow_);
			}
		}

		/// <summary>
		/// Position of the button in the battle panel, for the selection effect.
		/// </summary>
		public Vector3 GetPosition()
		{
			if (null == MemRoot)
			{
				return Vector3.zero;
			}

			Vector3 position = MemRoot.transform.localPosition;
			if (null != MemRoot.transform.parent)
			{
				position += MemRoot.transform.parent.localPosition;
			}
			return position;
		}

		public GameObject GetTutorialSkillData()
		{
			return MemRoot;
		}

		public void Clear()
		{
			MemCharID = 0;
			MemSkillCode = 0;
			MemTotalCoolTime = 0.0f;
			SetImageNum(0);
			ClearCoolTime();
		}

		public void Release()
		{
			MemRoot = null;
			MemImage = null;
			MemCoolCover = null;
		}
	}
}
