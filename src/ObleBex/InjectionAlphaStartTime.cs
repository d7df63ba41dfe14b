/*
 * Fades and then removes a floating object by watching its own TweenPosition. Once y reaches 41,
 * the TweenAlpha is set once to fade from 1 to 0 over one second. After that, reaching y 120
 * destroys the game object. MemAlphaStart enforces this order, and Start must find both tween
 * components on the same object.
 */
using System;
using UnityEngine;
using ObleBex;

namespace ObleBex
{
	public class InjectionAlphaStartTime : MonoBehaviour
	{
		private TweenPosition MemMyTwPosition;

		private TweenAlpha MemMyTwAlpha;

		private bool MemAlphaStart;

		public void Start()
		{
			MemMyTwPosition = base.GetComponent<TweenPosition>();
			MemMyTwAlpha = base.GetComponent<TweenAlpha>();
			MemAlphaStart = true;
		}

		public void Update()
		{
			if (MemMyTwPosition.value.y >= 41f && MemAlphaStart)
			{
				MemMyTwAlpha.from = 1f;
				MemMyTwAlpha.to = 0f;
				MemMyTwAlpha.duration = 1f;
				MemAlphaStart = false;
			}
			if (MemMyTwPosition.value.y >= 120f && !MemAlphaStart)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
