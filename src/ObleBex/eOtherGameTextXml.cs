/*
 * Text table positions in one block that counts up from 2200.
 */
namespace ObleBex
{
    /// <summary>
    /// Positions in the game text table (COtherGameTextXml.GetGameTextData).
    /// </summary>
    public enum eOtherGameTextXml
    {
        /// <summary>
        /// Each later member counts on by one, so OK is 2212, and inserting a member shifts every
        /// position after it.
        /// </summary>
        Algesys_Text = 2200,
        Altergy_Text,
        Combine_Change_Text,
        Combine_ConditionDetail,
        Combine_ConditionText,
        Combine_MaterilText,
        Combine_SuccessPoint_Text,
        Combine_UPgrade_Text,
        ERROR_NETWORK_SLOT,
        ERROR_NOCONDITTION,
        NEED_LEVEL,
        NOTIFY,
        OK,
        Other_Mix,
    }
}
