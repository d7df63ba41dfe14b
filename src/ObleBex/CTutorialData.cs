/*
 * Holds the settings for one tutorial step, which CGUITutorial.SetNextData reads to show and place
 * the overlay. The constructor starts the type at None and every flag off. Each Set method, except
 * SetDataType, fills one group of values and turns on its flag. SetTarget records the target's
 * local position and its summed offset, so it must be called while the target is still in its
 * original hierarchy.
 */
using System;
using UnityEngine;

namespace ObleBex
{
    // 한 튜토리얼 데이터 이후에 처리해야하는것을 넣는다
    public class CTutorialData
    {
        /// <summary>
        /// Step number; CGUITutorial hides SubBackGra on release for steps 1, 13 and 21.
        /// </summary>
        public int DataNumger;

        // 튜토리얼 데이터 타입
        public eTutorialDataType MemDataType;

        // 타겟 셋팅
        public bool MemActiveTarget;
        public GameObject MemTarget;
        /// <summary>
        /// Offset summed by ParentVector; CGUITutorial places a cloned target here.
        /// </summary>
        public Vector3 MemTargetVec;
        public GameObject MemTargetParent;
        /// <summary>
        /// Local position at SetTarget time, restored when the step is released.
        /// </summary>
        public Vector3 MemTargetOrignalVec;
        public bool MemLayerChange;

        // 핑거 셋팅
        public bool MemActiveFinger;
        public Vector3 MemFingerVec;
        public Vector3 MemFingerRote;
        public bool MemFingerBack;

        // 주인장의 텍스트, 지금 이것때문에 Text와 데이터 나누었다.
        public bool MemActiveMainText;
        public string[] MemMainText;

        // 보조의 텍스트
        public bool MemActiveSubText;
        public string MemSubText;

        // 배틀 배경 대화창 뒤에 화면가림
        public bool MemActiveBattleBack1;
        public Vector3 MemBattleBack1Size;
        public Vector3 MemBattleBack1Vec;

        // 배틀 배경 몬스터 가리기
        public bool MemActiveBattleBack2;
        public Vector3 MemBattleBack2Size;
        public Vector3 MemBattleBack2Vec;

        // 타겟의 클론을 만들 것인가 체크 하지만, 이건 win으로만 가능하니 주의
        public bool MemCloneTarget;

        // 타겟의 라인을 모든 캠을 가져온다, 이건 win하고 라인 겹치기 Wingame_Popup같은 것을 말한다
        public bool MemLayerAll;

        // 타겟의 delegate
        public delegate void Target();

        public CTutorialData(int num_)
        {
            DataNumger = num_;
            MemDataType = eTutorialDataType.None;
            MemActiveTarget = false;
            MemActiveFinger = false;
            MemActiveMainText = false;
            MemActiveSubText = false;
            MemActiveBattleBack1 = false;
            MemActiveBattleBack2 = false;
            MemFingerBack = false;
            MemLayerChange = false;
            MemCloneTarget = false;
            MemLayerAll = false;
        }

        /// <summary>
        /// target_ needs a Win-named ancestor, or ParentVector walks past the root and throws.
        /// </summary>
        public void SetTarget(GameObject target_, GameObject parent_)
        {
            MemTarget = target_;
            MemTargetParent = parent_;
            MemTargetOrignalVec = target_.transform.localPosition;
            MemTargetVec = ParentVector(target_);
            MemActiveTarget = true;
        }
        public void SetFinger(Vector3 vec_, Vector3 rote_, bool back_ = false)
        {
            MemFingerVec = vec_;
            MemFingerRote = rote_;
            MemActiveFinger = true;
            MemFingerBack = back_;
        }
        public void SetMainText(string[] text_)
        {
            MemMainText = text_;
            MemActiveMainText = true;
        }
        public void SetSubText(string text_)
        {
            MemSubText = text_;
            MemActiveSubText = true;
        }
        public void SetBattleBack1(Vector3 size_, Vector3 vec_)
        {
            MemBattleBack1Size = size_;
            MemBattleBack1Vec = vec_;
            MemActiveBattleBack1 = true;
        }
        public void SetBattleBack2(Vector3 size_, Vector3 vec_)
        {
            MemBattleBack2Size = size_;
            MemBattleBack2Vec = vec_;
            MemActiveBattleBack2 = true;
        }

        public void SetDataType(eTutorialDataType type_)
        {
            MemDataType = type_;
        }

        /// <summary>
        /// Adds the target's and each ancestor's local x and y up to and including the first
        /// ancestor named with Win; z is 0. Example: target (10, 5) under a panel (20, 0) under a
        /// Win at (0, 30) gives (30, 35).
        /// </summary>
        private Vector3 ParentVector(GameObject target_)
        {
            float targetx = target_.transform.localPosition.x;
            float targety = target_.transform.localPosition.y;

            Transform parent = target_.transform.parent;
            while (parent.name.Contains("Win") == false)
            {
                targetx += parent.localPosition.x;
                targety += parent.localPosition.y;
                parent = parent.transform.parent;
            }

            targetx += parent.localPosition.x;
            targety += parent.localPosition.y;

            return new Vector3(targetx, targety, 0);

        }
    }
}
