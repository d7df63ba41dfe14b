using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Action step that starts an animation on the actor, with the skill's sound and floating text
	/// when given. It is done in one update; CAnimationCheckAction waits for the animation.
	/// </summary>
	internal class CAnimationAction : IActionConponent
	{
		private CZoneBattle MemActionObject;
		private string MemAniName;
		private int MemSoundID;
		private eDamageState MemTextEffect;

		public CAnimationAction(CZoneBattle actionObject_, string aniname_)
			: this(actionObject_, aniname_, 0, eDamageState.NONE)
		{
		}

		public CAnimationAction(CZoneBattle actionObject_, string aniname_, int soundid_, eDamageState texteffect_)
		{
			MemActionObject = actionObject_;
			MemAniName = aniname_;
			MemSoundID = soundid_;
			MemTextEffect = texteffect_;
		}

		public bool UpdateAction()
		{
			if (null == MemActionObject)
			{
				return true;
			}

			MemActionObject.PlayAnimation(MemAniName);

			if (0 != MemSoundID)
			{
				CGameSoundData sounddata = CGameSoundXMLParser.GetInstance.GetSoundData(MemSoundID);
				GameObject soundobj = GameObject.Find("SoundManager");
				if (null != sounddata && null != soundobj)
				{
					Soundmanager soundmanager = soundobj.GetComponent<Soundmanager>();
					if (null != soundmanager)
					{
						soundmanager.OneShotPlay(sounddata.MemUseSoundName);
					}
				}
			}

			if (eDamageState.NONE != MemTextEffect && null != MemActionObject.MemDummyDamage)
			{
				CBattleUIEffectManager.GetInstance.Play(MemTextEffect, MemActionObject.MemDummyDamage, string.Empty);
			}

			return true;
		}

		public void Release()
		{
			MemActionObject = null;
			MemAniName = string.Empty;
		}
	}
}
