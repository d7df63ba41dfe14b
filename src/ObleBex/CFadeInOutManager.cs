using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Screen fades. FadeIn and FadeOut start a fade over a full-screen cover in the top UI
	/// camera; Update moves it on by Time.deltaTime and returns true once it is over (and at
	/// once while no fade runs). A finished fade-in hides the cover; Delete removes it.
	/// </summary>
	public class CFadeInOutManager
	{
		public enum EState
		{
			EIdle,
			EFadeIn,
			EFadeOut,
		}

		private const float FADE_TIME = 0.5f;
		private const string FADE_PREFAB = "FadeInOut";

		private static CFadeInOutManager Instance;

		public static CFadeInOutManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CFadeInOutManager();
				}
				return Instance;
			}
		}

		public EState MemState = EState.EIdle;

		private float MemFadeTime = FADE_TIME;
		private float MemTime = 0.0f;
		// Cover opacity: 0 clear, 1 covered.
		private float MemAlpha = 0.0f;
		private float MemStartAlpha = 0.0f;
		private Color MemColor = Color.black;
		private GameObject MemCover = null;

		public CFadeInOutManager()
		{
		}

		/// <summary>
		/// Stops any fade and clears the screen.
		/// </summary>
		public void Init()
		{
			MemState = EState.EIdle;
			MemTime = 0.0f;
			MemAlpha = 0.0f;
			MemColor = Color.black;
			ApplyCover();
		}

		/// <summary>
		/// Fades the cover away from its current opacity.
		/// </summary>
		public void FadeIn(float time_ = FADE_TIME)
		{
			StartFade(EState.EFadeIn, MemAlpha, time_);
		}

		/// <summary>
		/// Fades in from a fully covered screen.
		/// </summary>
		public void FadeInStart()
		{
			MemColor = Color.black;
			StartFade(EState.EFadeIn, 1.0f, FADE_TIME);
		}

		/// <summary>
		/// Covers the screen from its current opacity.
		/// </summary>
		public void FadeOut(float time_ = FADE_TIME)
		{
			StartFade(EState.EFadeOut, MemAlpha, time_);
		}

		/// <summary>
		/// Covers the screen starting from a clear one.
		/// </summary>
		public void SetFadeOut()
		{
			MemColor = Color.black;
			StartFade(EState.EFadeOut, 0.0f, FADE_TIME);
		}

		private void StartFade(EState state_, float startalpha_, float time_)
		{
			MemState = state_;
			MemTime = 0.0f;
			MemFadeTime = time_;
			MemStartAlpha = startalpha_;
			MemAlpha = startalpha_;
			ApplyCover();
		}

		/// <summary>
		/// Moves the fade on; true once it is over.
		/// </summary>
		public bool Update()
		{
			if (EState.EIdle == MemState)
			{
				return true;
			}

			MemTime += Time.deltaTime;
			float rate = (0.0f >= MemFadeTime) ? 1.0f : Mathf.Clamp01(MemTime / MemFadeTime);

			if (EState.EFadeIn == MemState)
			{
				MemAlpha = MemStartAlpha * (1.0f - rate);
			}
			else
			{
				MemAlpha = MemStartAlpha + (1.0f - MemStartAlpha) * rate;
			}
			ApplyCover();

			if (1.0f > rate)
			{
				return false;
			}

			MemState = EState.EIdle;
			// The next fade is black again.
			MemColor = Color.black;
			return true;
		}

		/// <summary>
		/// The same fade with a white cover.
		/// </summary>
		public bool MemWhiteUpdate()
		{
			MemColor = Color.white;
			return Update();
		}

		/// <summary>
		/// Ends any fade and removes the cover.
		/// </summary>
		public void Delete()
		{
			MemState = EState.EIdle;
			MemTime = 0.0f;
			MemAlpha = 0.0f;
			if (null != MemCover)
			{
				Object.Destroy(MemCover);
			}
			MemCover = null;
		}

		private void ApplyCover()
		{
			if (0.0f >= MemAlpha)
			{
				if (null != MemCover)
				{
					MemCover.SetActive(false);
				}
				return;
			}

			if (null == MemCover)
			{
				Camera cam = global::CNGUIMngr.GetInstance.GetUICamera(global::CNGUIMngr.eGUIWinType.UPPER_UI_MOVE);
				GameObject prefab = global::CNGUIMngr.GetInstance.LoadPrefab(FADE_PREFAB) as GameObject;
				if (null == cam || null == prefab)
				{
					return;
				}
				MemCover = Object.Instantiate(prefab) as GameObject;
				if (null == MemCover)
				{
					return;
				}
				MemCover.name = FADE_PREFAB;
				MemCover.transform.parent = cam.transform;
				MemCover.transform.localPosition = Vector3.zero;
				MemCover.transform.localScale = Vector3.one;
			}

			MemCover.SetActive(true);
			UITexture tex = MemCover.GetComponent<UITexture>();
			if (null != tex)
			{
				Color c = MemColor;
				c.a = MemAlpha;
				tex.color = c;
			}
		}
	}
}
