using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Base of every window that CNGUIMngr keeps by name. The manager loads the window's prefab,
	/// sets MemWin to the instance, calls Init once, and calls Open and Close as the window is
	/// shown and hidden. Subclasses look their widgets up by child name under MemWin.
	/// </summary>
	public class INGUIWin
	{
		/// <summary>
		/// Root GameObject of the window, made from its prefab.
		/// </summary>
		public GameObject MemWin = null;

		/// <summary>
		/// Open count: Open sets it to 1 and Close back to 0. A window that is opened from several
		/// places (CUIBattle) counts its own opens.
		/// </summary>
		public int MemOpen = 0;

		/// <summary>
		/// Set by base.Init, cleared by base.Destroy.
		/// </summary>
		public bool MemInit = false;

		/// <summary>
		/// Data handed to the window by whoever opens it.
		/// </summary>
		public object MemData = null;

		public INGUIWin()
		{
		}

		// Called before the prefab is loaded; false means "not ready yet, ask again next frame".
		public virtual bool BeforeLoading() { return true; }

		// True when the window changed its own texts; false makes the caller run Init again.
		public virtual bool SetChangeLanguage() { return false; }

		public virtual void Init()
		{
			MemInit = true;
		}

		public virtual void Open()
		{
			if (null != MemWin)
			{
				MemWin.SetActive(true);
			}
			MemOpen = 1;
			global::CNGUIMngr.GetInstance.SetOpenOrder(this, true);
		}

		public virtual void Close()
		{
			if (null != MemWin)
			{
				MemWin.SetActive(false);
			}
			MemOpen = 0;
			global::CNGUIMngr.GetInstance.SetOpenOrder(this, false);
		}

		public virtual void Update() { }

		public virtual void Destroy()
		{
			if (null != MemWin)
			{
				Object.Destroy(MemWin);
				MemWin = null;
			}
			MemOpen = 0;
			MemInit = false;
			global::CNGUIMngr.GetInstance.SetOpenOrder(this, false);
		}

		/// <summary>
		/// True while the window's object is shown.
		/// </summary>
		public bool IsOpen()
		{
			return null != MemWin && MemWin.activeSelf;
		}
	}
}
