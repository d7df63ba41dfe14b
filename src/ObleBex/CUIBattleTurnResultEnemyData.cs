/*
 * Holds one enemy portrait on the turn result panel: a texture, a flash sprite, level and enchant
 * labels and a death marker, all found by child name under the Face node. TurnOn, TurnOff,
 * DamageTarget and DieTarget set colours and start timers. Update, called each frame, plays a
 * flash fade and a red damage tint from those timers, then restores the colour that fits the
 * current turn and death state. The same class also acts as an IComparer that orders portraits by
 * their root object name.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ObleBex
{
    class CUIBattleTurnResultEnemyData : IComparer
    {
        GameObject MemRoot = null;
        UITexture MemImage = null;
        UILabel MemEnchant = null;
        UILabel MemLevel = null;
        UISprite MemFlash = null;
        /// <summary>
        /// Seconds since the flash started. It only advances while the flash object is active.
        /// </summary>
        float MemFlashTime = 0.0f;

        /// <summary>
        /// Set by DamageTarget, and cleared by Update when the tint ends or by DieTarget.
        /// </summary>
        bool MemIsDamage = false;
        float MemDamageTime = 0.0f;

        UILabel MemDied = null;
        UISprite MemDiedImg = null;

        /// <summary>
        /// Used only to build a comparer. No UI references are set, so Compare is the only method
        /// that works on such an instance.
        /// </summary>
        public CUIBattleTurnResultEnemyData()
        {
        }
        public CUIBattleTurnResultEnemyData( Transform root_ )
        {
            for( int i = 0; i < root_.childCount; ++i )
            {
                var child = root_.GetChild( i );
                switch( child.name )
                {
                    case "Face":
                        // Only the children of the Face node are searched. Any part that is
                        // missing leaves its field null.
                        for( int k = 0; k < child.childCount; ++k )
                        {
                            var sChild = child.GetChild( k );
                            switch( sChild.name )
                            {
                                case "b_Tex":
                                    MemImage = sChild.GetComponent<UITexture>();
                                    // Field initializers run before the constructor body, so
                                    // MemColorTurnOff is already set here even though it is
                                    // declared further down. Portraits therefore start greyed out.
                                    MemImage.color = MemColorTurnOff;
                                    break;

                                case "Flash":
                                    MemFlash = sChild.GetComponent<UISprite>();
                                    break;

                                case "enchant":
                                    MemEnchant = sChild.GetComponent<UILabel>();
                                    break;

                                case "level":
                                    MemLevel = sChild.GetComponent<UILabel>();
                                    break;

                                case "Die":
                                    MemDiedImg = sChild.GetComponent<UISprite>();
                                    break;
                            }
                        }
                        break;
                }
            }

            // Assumes a Flash child was found; otherwise this throws.
            MemFlash.gameObject.SetActive( false );
            MemRoot = root_.gameObject;
        }

        public void Hide( bool ishide_ )
        {
            MemRoot.SetActive( !ishide_ );
        }

        public void Clear()
        {
            SetImageNum( 0 );
            // TurnOn restores white and sets the normal-attack flag but also shows the flash, so
            // the next lines hide it again and zero its timer and alpha.
            TurnOn();
            MemFlash.gameObject.SetActive( false );
            MemFlashTime = 0.0f;
            SetFlashAlpha( 0.0f );
            MemIsDamage = false;
            MemDamageTime = 0.0f;
            SetImageColorRed( 0.0f );
            MemDiedImg.gameObject.SetActive( false );
            MemLevel.gameObject.SetActive( false );
            if( MemEnchant != null )
            {
                MemEnchant.gameObject.SetActive( false );
            }
        }

        public void Update()
        {
            if( MemFlash.gameObject.activeSelf )
            {
                // The flash lasts 0.5 s. Before 0.3 s alpha rises as time/0.5 (0.2 s gives 0.4).
                // From 0.3 s it falls as 1 - (time - 0.3)/0.2 (0.4 s gives 0.5). At 0.5 s the
                // flash is hidden and reset. The timer is advanced before alpha is computed.
                if( 0.5f <= MemFlashTime )
                {
                    MemFlash.gameObject.SetActive( false );
                    MemFlashTime = 0.0f;
                    SetFlashAlpha( 0.0f );
                }
                else if( ( 0.3f <= MemFlashTime ) && ( MemFlashTime < 0.5f ) )
                {
                    MemFlashTime += Time.deltaTime;
                    SetFlashAlpha( 1.0f - ( ( MemFlashTime - 0.3f ) / 0.19999999f ) );
                }
                else
                {
                    MemFlashTime += Time.deltaTime;
                    SetFlashAlpha( MemFlashTime / 0.5f );
                }
            }

            if( MemIsDamage )
            {
                // The 0.23 s end check comes first, so the falling branch only covers 0.08 to 0.23
                // s. The tint rises as time/0.5 (0.04 s gives 0.08), then falls as 1 - (time -
                // 0.08)/0.42 (0.23 s gives about 0.64) before the colour is restored.
                if( 0.23f <= MemDamageTime )
                {
                    MemDamageTime = 0.0f;
                    // The restored colour is the death grey if the Die marker is shown, grey when
                    // the portrait is not in a normal-attack turn, and white otherwise.
                    if( MemDiedImg.gameObject.activeSelf )
                    {
                        MemImage.color = MemColorDie;
                    }
                    else if( MemIsTurnNormalAttack == false )
                    {
                        MemImage.color = MemColorTurnOff;
                    }
                    else
                    {
                        MemImage.color = Color.white;
                    }
                    MemIsDamage = false;
                }
                else if( ( 0.08f <= MemDamageTime ) && ( MemDamageTime < 0.5f ) )
                {
                    MemDamageTime += Time.deltaTime;
                    SetImageColorRed( 1.0f - ( ( MemDamageTime - 0.08f ) / 0.42000002f ) );
                }
                else
                {
                    MemDamageTime += Time.deltaTime;
                    SetImageColorRed( MemDamageTime / 0.5f );
                }
            }
        }

        /// <summary>
        /// After this, Update, Clear and the turn methods would throw on the null references.
        /// </summary>
        public void Release()
        {
            MemRoot = null;
            MemImage = null;
            MemFlash = null;
            MemLevel = null;
            if( MemEnchant != null )
            {
                MemEnchant = null;
            }
        }

        /// <summary>
        /// Set by TurnOn and cleared by TurnOff. Update reads it to choose the colour restored
        /// after a damage tint.
        /// </summary>
        bool MemIsTurnNormalAttack = false;
        /// <summary>
        /// Both greys are 0.4 on every colour channel with full alpha.
        /// </summary>
        Color MemColorTurnOff = new Color( 0.4f, 0.4f, 0.4f );
        Color MemColorDie = new Color( 0.4f, 0.4f, 0.4f );
        public void TurnOn()
        {
            MemImage.color = Color.white;
            // Showing the flash with alpha and timer at zero lets Update play the fade from its
            // start.
            MemFlash.gameObject.SetActive( true );
            SetFlashAlpha( 0.0f );
            MemFlashTime = 0.0f;
            MemIsTurnNormalAttack = true;
        }

        public void TurnOff()
        {
            MemImage.color = MemColorTurnOff;
            MemIsTurnNormalAttack = false;
        }

        public void DamageTarget()
        {
            MemIsDamage = true;
            MemDamageTime = 0.0f;
        }

        public void DieTarget()
        {
            // Stops any running flash and damage tint, so Update cannot overwrite the death grey.
            MemImage.color = MemColorDie;
            MemFlash.gameObject.SetActive( false );
            MemFlashTime = 0.0f;
            SetFlashAlpha( 0.0f );
            MemIsDamage = false;
            MemDamageTime = 0.0f;
            MemDiedImg.gameObject.SetActive( true );
        }

        public void SetData( int imageNum_, byte level_ , byte enchant_)
        {
            SetImageNum( imageNum_ );
            // TurnOff greys the portrait, so each newly set enemy starts inactive.
            TurnOff();
            // Level 0 hides the label and 5 shows "Lv.5". Enchant works the same way with a "+"
            // prefix, so 3 shows "+3", and it is skipped when no enchant label exists.
            if( level_ == 0 )
            {
                MemLevel.gameObject.SetActive( false );
            }
            else
            {
                MemLevel.gameObject.SetActive( true );
                MemLevel.text = "Lv." + level_.ToString();
            }

            if( MemEnchant != null )
            {
                if( enchant_ == 0 )
                {
                    MemEnchant.gameObject.SetActive( false );
                }
                else
                {
                    MemEnchant.text = "+" + enchant_.ToString();
                    MemEnchant.gameObject.SetActive( true );
                }
            }
        }

        public void SetImageNum( int num_ )
        {
            MemImage.sellectTextureNum = num_;
        }

        public void SetFlashAlpha( float alpha_ )
        {
            // Keeps the flash sprite's RGB and replaces only its alpha.
            MemFlash.color = new Color( MemFlash.color.r, MemFlash.color.g, MemFlash.color.b, alpha_ );
        }

        public void SetImageColorRed( float value_ )
        {
            // Green and blue drop to 1 - value, while red is taken from the flash sprite's colour.
            // Value 0.5 gives green and blue 0.5, and value 0 gives green and blue 1.
            MemImage.color = new Color( MemFlash.color.r, 1.0f - value_, 1.0f - value_ );
        }

        public int Compare( object A_, object B_ )
        {
            CUIBattleTurnResultEnemyData a = A_ as CUIBattleTurnResultEnemyData;
            CUIBattleTurnResultEnemyData b = B_ as CUIBattleTurnResultEnemyData;

            // A null or non-portrait object on either side returns -1, whichever side it is on.
            if( a == null )
            {
                return ( -1 );
            }

            if( b == null )
            {
                return ( -1 );
            }


            // String.Compare uses the current culture. For MonSlot0 to MonSlot3 it gives ascending
            // slot order.
            return String.Compare( a.MemRoot.name, b.MemRoot.name );
        }
    }
}
