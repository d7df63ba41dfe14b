using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The banner shown as a dungeon starts: the dungeon's name on the "DungeonStartText" object
	/// under the POPUP camera's Anchor-Center/Effect, played once. PlayAnimation and
	/// IsPlayAnimation are steps of the frame's action list.
	/// </summary>
	public class CUIDungeonStartEffect
	{
		private GameObject MemTextRoot;
		private UILabel MemText;

		public CUIDungeonStartEffect()
		{
		}

		/// <summary>
		/// Finds the banner and writes the current dungeon's name on it. A missing banner leaves the
		/// effect empty, and the steps then pass at once.
		/// </summary>
		public void Initialize()
		{
			Release();

			Camera camera = CNGUIMngr.GetInstance.GetUICamera((int)DEFINE.UI_LAYER.POPUP);
			if (null == camera)
			{
				return;
			}

			Transform root = camera.transform.FindChild("Anchor-Center/Effect/DungeonStartText");
			if (null == root)
			{
				return;
			}

			MemTextRoot = root.gameObject;

			Transform name = root.FindChild("name");
			MemText = (null == name) ? root.GetComponent<UILabel>() : name.GetComponent<UILabel>();
			if (null != MemText)
			{
				MemText.text = CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemZone.ID);
			}

			MemTextRoot.SetActive(false);
		}

		/// <summary>
		/// Shows the banner and starts its animation. Always true.
		/// </summary>
		public bool PlayAnimation()
		{
			if (null == MemTextRoot)
			{
				return true;
			}

			MemTextRoot.SetActive(true);

			Animation ani = MemTextRoot.GetComponent<Animation>();
			if (null != ani)
			{
				ani.Play();
			}
			return true;
		}

		/// <summary>
		/// False while the banner still plays; hides it once done.
		/// </summary>
		public bool IsPlayAnimation()
		{
			if (null == MemTextRoot || false == MemTextRoot.activeSelf)
			{
				return true;
			}

			Animation ani = MemTextRoot.GetComponent<Animation>();
			if (null != ani && ani.isPlaying)
			{
				return false;
			}

			MemTextRoot.SetActive(false);
			return true;
		}

		public void Release()
		{
			if (null != MemTextRoot)
			{
				MemTextRoot.SetActive(false);
			}
			MemTextRoot = null;
			MemText = null;
		}
	}
}
