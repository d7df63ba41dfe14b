/*
 * Four per-frame action components: an effect player, a timed straight-line move, a timed yaw turn
 * and a material colour pulse. Each one advances by one step per UpdateAction call. Each keeps a
 * small state machine in its fields, uses UnityEngine.Time.deltaTime for timing, and acts on the
 * GameObject of the object passed to its constructor. UpdateAction returns false while work
 * remains and true once the action is done. Release clears the stored object reference, and every
 * update path except the effect's END state reads that reference, so UpdateAction must not run
 * after Release.
 */
namespace ObleBex
{
    // 스킬 이펙트 액션 컴포넌트
    internal class CEffectAction : IActionConponent    
    {
        /// <summary>
        /// Lifecycle of the effect: CREATE starts playback, ISPLAYING polls the effect manager, and
        /// END reports completion.
        /// </summary>
        enum eEFFECT_PROGRESS //이펙트 진행의 상태
        {
            CREATE=0,
            ISPLAYING,
            END
        }

        // 스킬의 이펙트 타입
        CEffectData.eEffectType MemEffectType;
        // 이펙트 ID
        int MemEffectID;
        // 이펙트 이름
        string MemEffectName;
        // 액션 주체 오브젝트
        CZoneObject MemActionObject;

        /// <summary>
        /// Passed to the effect manager only for TEXTKEY_MOVE_ATTACK; the CARD_NO_ATTACK case
        /// passes null in its place.
        /// </summary>
        CZoneObject MemTarget;
        
        // 진행 상태
        eEFFECT_PROGRESS MemProgressState;

        /// <summary>
        /// Stores the caster, effect name, type and target; nothing plays until the first
        /// UpdateAction call.
        /// </summary>
        public CEffectAction(CZoneObject actionObject_, string effectName_, CEffectData.eEffectType effectType_, CZoneBattle targetObject_)
        {
            MemActionObject = actionObject_;
            MemEffectType = effectType_;
            MemEffectName = effectName_;
            MemTarget = targetObject_;

            MemProgressState = eEFFECT_PROGRESS.CREATE;
        }

        /// <summary>
        /// Sets the same four fields and start state as the shorter constructor.
        /// </summary>
        public CEffectAction(CZoneObject actionObject_, string effectName_, CEffectData.eEffectType effectType_, CZoneBattle targetObject_, string startDummy, bool isRotation, int SoundID)
        {
            MemActionObject = actionObject_;
            MemEffectType = effectType_;
            MemEffectName = effectName_;
            MemTarget = targetObject_;

            MemProgressState = eEFFECT_PROGRESS.CREATE;
        }

        /// <summary>
        /// Advances one state per call and returns true only from END. Even an effect that finishes
        /// at once needs three calls: CREATE moves to ISPLAYING, a finished check moves to END, and
        /// the third call returns true.
        /// </summary>
        public bool UpdateAction()
        {
            // 진행 상태에 따른 처리
            switch (MemProgressState)
            {
                case eEFFECT_PROGRESS.CREATE:
                    // CreateEffect always returns true, so this transition happens on the first
                    // call whatever the effect type.
                    if (CreateEffect() == true)
                        MemProgressState = eEFFECT_PROGRESS.ISPLAYING;
                    break;

                case eEFFECT_PROGRESS.ISPLAYING:
                    // IsPlayingEffect returns true when playback has finished, not while it is
                    // still playing.
                    if (IsPlayingEffect() == true)	
                        MemProgressState = eEFFECT_PROGRESS.END;
                    break;

                case eEFFECT_PROGRESS.END:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a GameObject named "Card Dummy" with a SelfDestructer whose selfDestructTime is
        /// 6, and returns null when the acting object has no GameObject.
        /// </summary>
        public UnityEngine.GameObject DummyCreate()
        {
            UnityEngine.GameObject ResultObject = new UnityEngine.GameObject("Card Dummy");
            ResultObject.AddComponent<SelfDestructer>();
            ResultObject.GetComponent<SelfDestructer>().selfDestructTime = 6f;

            if (MemActionObject.MemGameObject == null)
                return null;

            return ResultObject;
        }

        /// <summary>
        /// Starts the effect through the EffectManager singleton and keeps the returned ID for
        /// polling. The caster's GameObject field is passed by ref, along with its object-data ID.
        /// </summary>
        public bool CreateEffect()         // 이펙트 만들기
        {
            switch (MemEffectType) // 스킬 계산
            {
                case CEffectData.eEffectType.CARD_NO_ATTACK:
                    MemEffectID = CBaseSingleTon<EffectManager>.GetInstance.PlayAddTarget(
                        EffectManager.eEffectPlayType.ePlayParent, null, MemActionObject,
                            MemEffectName, ref MemActionObject.MemGameObject, MemActionObject.MemObjectData.MemID,
                            EffectManager.EffectType.None);
                    break;


                case CEffectData.eEffectType.TEXTKEY_MOVE_ATTACK:
                    MemEffectID = CBaseSingleTon<EffectManager>.GetInstance.PlayAddTarget(
                        EffectManager.eEffectPlayType.ePlayParent, MemTarget, MemActionObject,
                            MemEffectName, ref MemActionObject.MemGameObject, MemActionObject.MemObjectData.MemID, EffectManager.EffectType.None);
                    break;
                // Unhandled types store -2, which IsPlayingEffect treats as already finished, so
                // the action completes without playing anything.
                default:
                    MemEffectID = -2;
                    break;
            }
            


            return true;
        }

        public bool IsPlayingEffect()      // 이펙트 재생이 끝났는지
        {
            // Any negative ID, including the -2 from unhandled types, counts as finished without
            // asking the manager.
            if (MemEffectID < 0)
                return true;

            // Otherwise the effect counts as finished only once the manager reports the effect
            // with this ID destroyed.
            if (CBaseSingleTon<EffectManager>.GetInstance.GetCheckEffectDestroy(MemEffectID) == true)
                return true;

            return false;
        }
        /// <summary>
        /// Returns type, ID, name and state to their start values and drops the caster reference.
        /// </summary>
        public void Release()               // 이펙트를 위한 데이터 삭제
        {
            MemEffectType = CEffectData.eEffectType.CARD_NO_ATTACK;
            MemEffectID = 0;
            MemEffectName = string.Empty;
            MemActionObject = null;
            MemProgressState = eEFFECT_PROGRESS.CREATE;
        }
    }

	// 이동 액션 컴포넌트
	internal class CMoveAction : IActionConponent
    {
        /// <summary>
        /// Start records the current position on the first update; Moving interpolates toward
        /// MemDestPosition.
        /// </summary>
        enum ePROGREES
        {
            Start = 0,
            Moving
        }

		/// <summary>
		/// Duration of the move in seconds. Zero makes the move jump straight to the destination.
		/// </summary>
		float MemDestTime;
        ePROGREES MemProgressState;

		/// <summary>
		/// Holds elapsed seconds since movement began, and is compared against MemDestTime.
		/// </summary>
		float MemMoveDistance;

        UnityEngine.Vector3 MemStartPosition;
		UnityEngine.Vector3 MemDestPosition;

        CZoneBattle MemActionObject;

		//Vector3's distance. - 유닛이동하기
		public CMoveAction(CZoneBattle actionObject_, float distance_, float destTime_)
		{
			MemMoveDistance = 0f;
			MemActionObject = actionObject_;
			// The destination is fixed here, distance_ units along the object's forward vector at
			// construction time, so later turning does not change it.
			MemDestPosition = MemActionObject.MemGameObject.transform.position +
				(MemActionObject.MemGameObject.transform.forward *distance_);
            MemProgressState = ePROGREES.Start;
			MemDestTime = destTime_;
		}

		public CMoveAction(CZoneBattle actionObject_, UnityEngine.Vector3 destPosition_, float destTime_)
		{
			MemMoveDistance = 0f;
			MemDestPosition = destPosition_;
			MemActionObject = actionObject_;
            MemProgressState = ePROGREES.Start;
			MemDestTime = destTime_;
		}

		public CMoveAction(CZoneBattle actionObject_, UnityEngine.Vector3 destPosition_)
		{
			MemMoveDistance = 0f;
			MemDestPosition = destPosition_;
			MemActionObject = actionObject_;
            MemProgressState = ePROGREES.Start;
			// Default duration of 0.3 seconds when none is given.
			MemDestTime = 0.3f;
		}

		/// <summary>
		/// The first call only records the start position and returns false, so movement begins on
		/// the second call. The start point is read then, not at construction.
		/// </summary>
		public bool UpdateAction()
		{
            switch(MemProgressState)
            {
                case ePROGREES.Start:
                    MemStartPosition = MemActionObject.MemGameObject.transform.position;
                    MemProgressState = ePROGREES.Moving;
                    break;

                case ePROGREES.Moving:
                    if (MemDestTime == 0)
                    {
                        MemMoveDistance = 0f;
                        MemActionObject.MemGameObject.transform.position = MemDestPosition;
                        return true;
                    }
                    else
                    {
                        // Accumulates frame time, and the position is a straight-line blend by
                        // elapsed/duration. Example: start (0,0,0), destination (3,0,0), duration
                        // 0.3 and 0.1 s frames give x of about 1, 2, then 3.
                        MemMoveDistance += UnityEngine.Time.deltaTime;

                        UnityEngine.Vector3 NewPosition = MemStartPosition + ((MemDestPosition - MemStartPosition) *
                            MemMoveDistance / MemDestTime);
                        MemActionObject.MemGameObject.transform.position = NewPosition;

                        // Once elapsed time reaches the duration, the exact destination replaces
                        // any overshoot from the blend, and the move reports done.
                        if (MemMoveDistance >= MemDestTime)
                        {
                            MemMoveDistance = 0f;
                            MemActionObject.MemGameObject.transform.position = MemDestPosition;
                            return true;
                        }
                    }
                    break;
            }

			return false;
		}

		public void Release()
		{
			MemMoveDistance = 0f;
            MemStartPosition = UnityEngine.Vector3.zero;
			MemDestPosition = UnityEngine.Vector3.zero;
			MemActionObject = null;
		}
	}

	// 회전 액션 컴포넌트
	internal class CRotateAction : IActionConponent
	{	
		/// <summary>
		/// 0 means the turn is measured on the next update; 2 means it is applied over time. The
		/// second constructor starts directly in 2.
		/// </summary>
		int MemState;

		CZoneObject MemActionObject;

		/// <summary>
		/// Point to face. The first constructor uses a point one unit ahead of the object's facing
		/// at construction time.
		/// </summary>
		UnityEngine.Vector3 MemDestPosition;

		float MemStartAngle;
		/// <summary>
		/// Signed yaw offset in degrees from the object's facing to MemDestPosition, taken from
		/// Atan2 of that point in local space; it lies between -180 and 180.
		/// </summary>
		float MemAngle;
		float MemTime;
		float MemDestTime;
		
		public CRotateAction(CZoneObject actionObject_, float desttime_)
		{
			MemState = 0;
			MemTime = 0.0f;

			//에니메이션의 Duration으로 초를 설정해준다..
			MemDestTime = desttime_;

			MemActionObject = actionObject_;
			// The point is recorded now but measured in state 0 at the first update. If the object
			// turns in between, it turns back toward this earlier facing.
			MemDestPosition = MemActionObject.MemGameObject.transform.position + MemActionObject.MemGameObject.transform.forward;
		}

		public CRotateAction(CZoneObject actionObject_, UnityEngine.Vector3 destPosition_, float desttime_)
		{
			MemState = 2;
			MemTime = 0.0f;

			MemDestTime = desttime_;

			MemActionObject = actionObject_;
			MemDestPosition = destPosition_;

			// Unlike the first constructor, this one measures the start yaw and the offset here,
			// at construction.
			MemStartAngle = MemActionObject.MemGameObject.transform.rotation.eulerAngles.y;

			
			UnityEngine.Vector3 NewPosition_ = MemActionObject.MemGameObject.transform.InverseTransformPoint(MemDestPosition);
			NewPosition_.Normalize();
			// Example: a point straight to the object's right in local space normalizes to
			// (1,0,0), and Atan2(1,0) gives 90 degrees.
			MemAngle = UnityEngine.Mathf.Atan2(NewPosition_.x, NewPosition_.z) * UnityEngine.Mathf.Rad2Deg;
		}

		/// <summary>
		/// Returns false while turning and true on the call where elapsed time reaches MemDestTime.
		/// </summary>
		public bool UpdateAction()
		{
			switch(MemState)
			{
			case 0:
			{
				MemStartAngle = MemActionObject.MemGameObject.transform.rotation.eulerAngles.y;

				UnityEngine.Vector3 NewPosition_ = MemActionObject.MemGameObject.transform.InverseTransformPoint(MemDestPosition);
				NewPosition_.Normalize();

				MemAngle = UnityEngine.Mathf.Atan2(NewPosition_.x, NewPosition_.z) * UnityEngine.Mathf.Rad2Deg;

				MemState = 2;
			}
			break;

			case 2:
			{
				MemTime += UnityEngine.Time.deltaTime;
				// Linear in time: start yaw 30, offset 90 and duration 0.5 give 75 degrees after
				// 0.25 s and 120 at the end.
				float NewAngle = MemStartAngle + MemAngle * MemTime / MemDestTime;
			
				// The rotation is built from yaw alone around world up, so any pitch or roll the
				// object had is replaced.
				MemActionObject.MemGameObject.transform.rotation = UnityEngine.Quaternion.AngleAxis(NewAngle, UnityEngine.Vector3.up);

				if(MemDestTime <= MemTime)
				{
					MemTime = 0.0f;
					MemState = 2;
					// Snaps to the exact final yaw so the last frame's overshoot does not remain.
					MemActionObject.MemGameObject.transform.rotation = UnityEngine.Quaternion.AngleAxis(MemStartAngle + MemAngle, UnityEngine.Vector3.up);
					return true;
				}
			}
			break;
			}

			return false;
		}
		
		public void Release()
		{
			MemActionObject = null;
		}
	}

	// 오브젝트의 재질 색상을 빛났다 사라지게 바꾸어준다.
	internal class CShinyAction : IActionConponent
	{
        // 빛났다 사라지는 정도
        const float MemShinyDestValue = 0.8f;

        // 오브젝트
		UnityEngine.GameObject MemGameObject;

        // 상태
		int MemState;

        // 빛나는 정도에 대한 시간
		float MemShinyTime;
		/// <summary>
		/// Half of the requested total, because the brighten phase and the fade phase each take
		/// this long.
		/// </summary>
		float MemDestTime;

        // 빛나는 색상
		UnityEngine.Color MemColor;

		public CShinyAction(UnityEngine.GameObject actionObject_, float destshinyTime_, UnityEngine.Color color_)
		{
            // 대기 중
			MemState = 0;
			MemShinyTime = 0.0f;
			MemDestTime = destshinyTime_ * 0.5f;
			MemGameObject = actionObject_;
			MemColor = color_;
		}

		public bool UpdateAction()
		{
			// Phase 0 ramps the factor from 0 up to 0.8. It returns false every time, even on the
			// frame it switches to phase 1.
			if(MemState == 0) // 진하게 만들기
			{
				MemShinyTime += UnityEngine.Time.deltaTime;
				
				// Example: a total of 1.0 s gives 0.5 s per phase, so 0.25 s in gives 0.8 * 0.5 =
				// 0.4.
				float shinyvalue = MemShinyDestValue * (MemShinyTime / MemDestTime);
				
				if (MemShinyDestValue <= shinyvalue)
				{
					// Elapsed time restarts so the fade is measured from zero; time past the peak
					// is dropped.
					MemShinyTime = 0.0f;
					shinyvalue = MemShinyDestValue;
					MemState = 1;
				}

				// Multiplying a Unity Color by a float scales all four channels, alpha included.
				SetShinyObject(MemColor * shinyvalue);

                return false;
            }
            else if (MemState == 1) // 연하게 만들기
			{
				MemShinyTime += UnityEngine.Time.deltaTime;
				
				float shinyvalue = MemShinyDestValue;
				
				// The factor falls linearly from 0.8 to 0 over the same half duration.
				shinyvalue -= MemShinyDestValue *(MemShinyTime / MemDestTime);

				if (shinyvalue <= 0)
				{
					shinyvalue = 0.0f;
					MemState = 2;
				}

				SetShinyObject(MemColor * shinyvalue);
			}

            // Reached on the same call in which the fade hits zero, so that call returns true.
            if (MemState == 2) // 동작 종료
                return true;

			return false;
		}

		public void Release()
		{
			MemGameObject = null;
			MemState = 0;
			MemShinyTime = 0.0f;
			MemDestTime = 0.0f;
			MemColor = UnityEngine.Color.black;
		}

		/// <summary>
		/// Writes the colour to each non-null material on skinned and plain mesh renderers found by
		/// GetComponentsInChildren on active objects. It uses sharedMaterials, so the change lands
		/// on the material assets and shows on any other renderer that uses them.
		/// </summary>
		public void SetShinyObject(UnityEngine.Color color_)
		{
			foreach (UnityEngine.SkinnedMeshRenderer renders in MemGameObject.GetComponentsInChildren<UnityEngine.SkinnedMeshRenderer>())
				foreach (UnityEngine.Material mater in renders.sharedMaterials)
				{
					if (mater == null)
						continue;

					mater.color = color_;
				}
			
			foreach (UnityEngine.MeshRenderer renders in MemGameObject.GetComponentsInChildren<UnityEngine.MeshRenderer>())
				foreach (UnityEngine.Material mater in renders.sharedMaterials)
				{
					if (mater == null)
						continue;

					mater.color = color_;
				}
        }
	}
}
