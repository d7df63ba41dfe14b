using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The town's entry direction: the zone's "DirectCamera" (MemDirectObj, looked up in the zone when
	/// not given) plays its animation in place of the game camera. The first DirectionStart starts it
	/// and lets the white fade run (MemWhiteWaitFlag); the second, after the fade, ends that wait. A
	/// player who has seen the movie (MemMovie not 0) gets no direction.
	/// </summary>
	public class CTownDirect
	{
		public Transform MemDirectObj = null;
		public bool MemWhiteWaitFlag = false;

		private byte MemMovie;
		private MapZone MemZone;
		private bool MemStarted = false;

		public CTownDirect(byte movie_, MapZone zone_)
		{
			MemMovie = movie_;
			MemZone = zone_;
		}

		public void DirectionStart()
		{
			if (null == MemDirectObj && null != MemZone && null != MemZone.Zone)
			{
				foreach (Transform child in MemZone.Zone.GetComponentsInChildren<Transform>(true))
				{
					if ("DirectCamera" == child.name)
					{
						MemDirectObj = child;
						break;
					}
				}
			}

			if (null == MemDirectObj || 0 != MemMovie)
			{
				MemWhiteWaitFlag = true;
				return;
			}

			if (MemStarted)
			{
				MemWhiteWaitFlag = false;
				return;
			}

			MemStarted = true;
			MemDirectObj.gameObject.SetActive(true);

			Camera direct = MemDirectObj.GetComponent<Camera>();
			if (null != direct)
			{
				direct.enabled = true;
				if (null != CGameCameraManager.GetInstance.MemCurrentCamera)
				{
					CGameCameraManager.GetInstance.MemCurrentCamera.enabled = false;
				}
			}

			Animation ani = MemDirectObj.GetComponent<Animation>();
			if (null != ani)
			{
				ani.Play();
			}
			MemWhiteWaitFlag = true;
		}

		public bool GetAniPlaying()
		{
			if (false == MemStarted || null == MemDirectObj)
			{
				return false;
			}

			Animation ani = MemDirectObj.GetComponent<Animation>();
			return null != ani && ani.isPlaying;
		}

		/// <summary>
		/// Shows or hides the effects under the direction camera (children named "...Effect...").
		/// </summary>
		public void EffectOnOff(bool on_)
		{
			if (null == MemDirectObj)
			{
				return;
			}

			foreach (Transform child in MemDirectObj.GetComponentsInChildren<Transform>(true))
			{
				if (child != MemDirectObj && child.name.Contains("Effect"))
				{
					child.gameObject.SetActive(on_);
				}
			}
		}

		/// <summary>
		/// Ends the direction: its camera goes off and the game camera comes back.
		/// </summary>
		public void CamereDefaultSetting()
		{
			if (null != MemDirectObj)
			{
				Camera direct = MemDirectObj.GetComponent<Camera>();
				if (null != direct)
				{
					direct.enabled = false;
				}
				MemDirectObj.gameObject.SetActive(false);
			}

			if (null != CGameCameraManager.GetInstance.MemCurrentCamera)
			{
				CGameCameraManager.GetInstance.MemCurrentCamera.enabled = true;
			}

			// Seen once, it does not play again on this visit.
			MemWhiteWaitFlag = false;
			MemStarted = false;
			MemMovie = 1;
		}
	}
}
