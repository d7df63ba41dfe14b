using System.Linq;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The looping effect a buff shows on its target (stun stars, the barrier, ...). One instance
	/// per base buff code and unit; MemCallCount counts the buffs of that code now running, the
	/// effect shows while it is above 0.
	/// </summary>
	public class CBuffEffectData
	{
		public string MemBaseBuffName;

		protected GameObject MemEffectObj;
		protected int MemCallCount;

		public CBuffEffectData(string effectname_, string basebuffname_, Transform dummyObject_, float effectscale_)
			: this(effectname_, basebuffname_, dummyObject_, Vector3.zero, effectscale_)
		{
		}

		/// <summary>
		/// revision_ is the effect's offset from dummyObject_.
		/// </summary>
		public CBuffEffectData(string effectname_, string basebuffname_, Transform dummyObject_, Vector3 revision_, float effectscale_)
		{
			MemBaseBuffName = (null == basebuffname_) ? string.Empty : basebuffname_;
			MemCallCount = 0;
			MemEffectObj = CreateEffect(effectname_, dummyObject_, revision_, effectscale_);

			if (null != MemEffectObj)
			{
				MemEffectObj.SetActive(false);
			}
		}

		/// <summary>
		/// Copies the loaded effect named effectname_ under dummyObject_. Null when no effect of
		/// that name is loaded; the buff then runs without a visual.
		/// </summary>
		protected GameObject CreateEffect(string effectname_, Transform dummyObject_, Vector3 revision_, float effectscale_)
		{
			if (null == dummyObject_)
			{
				return null;
			}

			EffectData effect = CBaseSingleTon<EffectManager>.GetInstance.MemListEffect.FirstOrDefault(p => p.MemEffectName == effectname_);
			if (null == effect || null == effect.MemEffctObject)
			{
				return null;
			}

			GameObject effectobj = Object.Instantiate(effect.MemEffctObject) as GameObject;
			if (null == effectobj)
			{
				return null;
			}

			effectobj.transform.parent = dummyObject_;
			effectobj.transform.localPosition = revision_;
			effectobj.transform.localScale = effectobj.transform.localScale * effectscale_;

			return effectobj;
		}

		public virtual void Start(CZoneBattle obj_)
		{
			++MemCallCount;

			if (null != MemEffectObj)
			{
				MemEffectObj.SetActive(true);
			}
		}

		/// <summary>
		/// One buff of this code ended. True, and the effect is hidden, when none is left.
		/// </summary>
		public virtual bool End(CZoneBattle obj_)
		{
			--MemCallCount;

			if (0 < MemCallCount)
			{
				return false;
			}

			MemCallCount = 0;

			if (null != MemEffectObj)
			{
				MemEffectObj.SetActive(false);
			}

			return true;
		}

		public virtual void Clear(CZoneBattle obj_)
		{
			MemCallCount = 0;

			if (null != MemEffectObj)
			{
				MemEffectObj.SetActive(false);
			}
		}

		public virtual void Update()
		{
		}

		public virtual void Destroy()
		{
			if (null != MemEffectObj)
			{
				Object.Destroy(MemEffectObj);
				MemEffectObj = null;
			}

			MemCallCount = 0;
		}

		/// <summary>
		/// True while a buff of this code is running.
		/// </summary>
		public bool IsCheck()
		{
			return 0 < MemCallCount;
		}

		/// <summary>
		/// Shows or hides the running effect (the settings hide effects of other units).
		/// </summary>
		public void SetEnable(bool isenable_)
		{
			if (null != MemEffectObj)
			{
				MemEffectObj.SetActive(isenable_);
			}
		}
	}
}
