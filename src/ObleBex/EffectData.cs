/*
 * Holds one spawned effect: its object, a destroy time, and an optional moving object that travels
 * in a line from MemMoveStartVec along MemMoveForce over its SelfDestructer lifetime. Update moves
 * that object and reports whether the effect has expired. Remove destroys the main object.
 */
using UnityEngine;

namespace ObleBex
{
    public class EffectData
    {
        public string MemEffectName = string.Empty;
        public GameObject MemEffctObject;
        public float MemDestroyTime;

        public int MemID;

        public Vector3 MemMoveStartVec = Vector3.zero;
        public Vector3 MemMoveForce = Vector3.zero;

        public GameObject MemMoveEffectObj;
        public float MemMoveEffectStartTime;

        public void EffectMoving(float fTime_)
        {
            if (null == MemMoveEffectObj)
            {
                return;
            }
            
            float fTime = fTime_ - MemMoveEffectStartTime;
            // Elapsed time is divided by the lifetime. For example, starting at 2 with a lifetime
            // of 4, time 3 gives 0.25 of MemMoveForce. The value is not clamped, so movement
            // continues past 1.
            float normalizeTime = fTime / (MemMoveEffectObj.GetComponent<SelfDestructer>().GetSelfTime());

            Vector3 Move = normalizeTime * MemMoveForce * 1;
            MemMoveEffectObj.transform.position = MemMoveStartVec + Move;
          
        }
        public virtual bool Update(float fTime)
        {
            EffectMoving(fTime);

            // Returns true once fTime passes MemDestroyTime.
            if (MemDestroyTime < fTime)
            {
                return true;
            }

            return false;
        }

        public virtual void Remove()
        {
            GameObject.Destroy(MemEffctObject);
            MemEffctObject = null;
        }
    };
}
