/*
 * Holds the identity and progress fields shared by game objects. They are filled either by copying
 * another object or from a character data record. The record path goes through the virtual SetExp
 * and SetLevel, so subclasses that override those take part in loading. The other virtual getters
 * and setters do nothing or return zero here and only gain behaviour in overrides.
 */
using UnityEngine;

namespace ObleBex
{
    public class CBaseObject
    {
        public eACTION_STATE MemAction;

        public ulong MemExp;
        public uint MemID;
        public byte MemLevel;

        public string MemNickName;

        public ushort MemObjectCode;

        public uint MemTitleCode;
        public byte MemReview;

        public eTutorialState MemTutorial;
        
            public byte MemMovie;

        #region Constructor and Destructor

        public CBaseObject()
        {
            MemID = 0;
            MemObjectCode = 0;
            MemNickName = string.Empty;
            MemTitleCode = 0;
        }

        #endregion

        /// <summary>
        /// Copies only the ID, object code, nickname and title code. Action, tutorial, experience,
        /// level and the other fields keep their current values.
        /// </summary>
        public void SetData(CBaseObject data)
        {
            MemID = data.MemID;
            MemObjectCode = data.MemObjectCode;
            MemNickName = data.MemNickName;
            MemTitleCode = data.MemTitleCode;
        }

        /// <summary>
        /// Loads every field from the record. Experience and level go through the virtual setters,
        /// so a subclass override runs during this load.
        /// </summary>
        public virtual void SetData(_stCharData data)
        {
            MemID = data.charpk;
            MemObjectCode = data.charcode_;
            MemNickName = data.nickname_;
            MemAction = (eACTION_STATE)data.action_;
            MemTutorial = (eTutorialState)data.tutorial_;
            MemReview = data.review;
            MemMovie = data.movie_;
            SetExp(data.exp_);
            SetLevel(data.level_);
            MemTitleCode = data.titlecode;
        }

        /// <summary>
        /// These base hooks ignore their argument. GetAP and GetBossMosterID likewise return 0
        /// unless a subclass overrides them.
        /// </summary>
        public virtual void SetAP(byte ap_)
        {
        }

        /// <summary>
        /// A negative exp_ does not become zero: in an unchecked context the cast wraps it to a
        /// very large ulong.
        /// </summary>
        public virtual void SetExp(int exp_)
        {
            MemExp = (ulong)exp_;
        }

        public virtual void SetSkillPoint(short skillpoint_)
        {
        }

        public virtual void SetStatePoint(short statepoint_)
        {
        }

        public virtual void SetLevel(byte level_)
        {
            MemLevel = level_;
        }


        public virtual byte GetAP()
        {
            return 0;
        }

        public virtual ulong GetExp()
        {
            return MemExp;
        }

        public virtual ulong GetBossMosterID()
        {
            return 0;
        }

        public virtual byte GetLevel()
        {
            return MemLevel;
        }

        public virtual void SetTest(object obj_)
        {
        }
    }
}
