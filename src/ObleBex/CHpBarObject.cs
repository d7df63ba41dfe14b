/*
 * Drives a UI sprite's fill amount as a health bar. The bar is either set directly or eased toward
 * a new value over a fixed quarter second. StartGague and SetImmediatelyValueForFill write the
 * fill at once. SetValueForFill only records the start and the target and leaves the per-frame
 * interpolation to Update. The owner has to call Update each frame, because this class is not a
 * Unity component. The fill is current divided by max, capped at 1.
 */
#region

using UnityEngine;

#endregion

namespace ObleBex
{
    public class CHpBarObject
    {
        /// <summary>
        /// Length in seconds of an animated fill. Update clamps elapsed time to it so the
        /// interpolation ends exactly on the target.
        /// </summary>
        private const float MemFillTime = 0.25f;

        private float MemChangeValue;
        private float MemCurrentValue;
        private bool MemIsFilling;
        /// <summary>
        /// Every setter replaces a zero max with 1, so the fill division never divides by zero.
        /// </summary>
        private float MemMaxValue = 1.0f;

        private UISprite MemBar;
        public GameObject MemObject;
        private float MemStartValue;
        private float MemTime;

        /// <summary>
        /// Resets the given object's scale and takes its UISprite. The object must carry one, since
        /// the other methods use MemBar without checking.
        /// </summary>
        public CHpBarObject(GameObject obj)
        {
            MemIsFilling = false;
            MemMaxValue = 1.0f;
            MemStartValue = 0.0f;
            MemChangeValue = 0.0f;
            MemCurrentValue = 0.0f;
            MemTime = 0.0f;

            MemObject = obj;
            MemObject.transform.localScale = Vector3.one;
            MemBar = MemObject.GetComponent<UISprite>();
        }

        /// <summary>
        /// Clearing MemBar first makes any later Update return early instead of touching the
        /// destroyed sprite.
        /// </summary>
        public void Destroy()
        {
            MemBar = null;

            if (MemObject != null)
            {
                Object.Destroy(MemObject);
            }
        }

        public void SetHide(bool isHide_)
        {
            MemBar.gameObject.SetActive(!isHide_);
        }

        /// <summary>
        /// Colours the bar by team, and any team other than ENEMY gets the second colour. It then
        /// shows the value at once without animation: 150 against a max of 100 gives 1.5, capped to
        /// a full bar.
        /// </summary>
        public void StartGague(eBattleTeam team_, float changeValue_, float maxValue_)
        {
            if (MemObject == null)
            {
                return;
            }


            if (team_ == eBattleTeam.ENEMY)
            {
                MemBar.color = new Color32(38, 134, 255, 255);
            }
            else
            {
                MemBar.color = new Color32(255, 48, 24, 255);
            }


            // The start is zeroed, but the current value set here becomes the base for the next
            // animated fill.
            MemStartValue = 0;
            MemCurrentValue = changeValue_;
            MemMaxValue = (maxValue_ == 0 ? 1 : maxValue_);

            var temp = (MemCurrentValue / MemMaxValue);
            MemBar.fillAmount = (1 < temp ? 1 : temp);
        }

        /// <summary>
        /// Cancels any running fill and jumps straight to the new value. Update then does nothing
        /// until SetValueForFill starts another fill.
        /// </summary>
        public void SetImmediatelyValueForFill(float changeValue_, float maxValue_)
        {
            MemTime = 0.0f;
            MemIsFilling = false;
            MemStartValue = MemCurrentValue;
            MemCurrentValue = changeValue_;
            MemMaxValue = (maxValue_ == 0 ? 1 : maxValue_);

            var temp = (MemCurrentValue / MemMaxValue);
            MemBar.fillAmount = (1 < temp ? 1 : temp);
        }

        /// <summary>
        /// Only prepares the animation; the bar does not move until Update runs. The start is the
        /// value reached so far, so a call made during a fill continues from where the bar is.
        /// </summary>
        public void SetValueForFill(float changeValue_, float maxValue_)
        {
            if (MemObject == null)
            {
                return;
            }


            MemIsFilling = true;
            MemTime = 0.0f;

            MemStartValue = MemCurrentValue;
            MemChangeValue = changeValue_;
            MemMaxValue = (maxValue_ == 0 ? 1 : maxValue_);
        }

        public void Update()
        {
            if (MemBar == null)
            {
                return;
            }

            if (!MemIsFilling)
            {
                return;
            }

            MemTime += Time.deltaTime;
            if (MemTime >= MemFillTime)
            {
                MemTime = MemFillTime;
                MemIsFilling = false;
            }

            // Linear interpolation: start 100, target 40, max 200, after 0.125 s gives 100 + (40 -
            // 100) * 0.5 = 70, and a fill of 0.35.
            MemCurrentValue = MemStartValue + ((MemChangeValue - MemStartValue) * MemTime / MemFillTime);

            var temp = (MemCurrentValue / MemMaxValue);
            MemBar.fillAmount = (1 < temp ? 1 : temp);
        }
    }
}
