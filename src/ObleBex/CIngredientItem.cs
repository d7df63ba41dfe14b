/*
 * An etc item whose constructor marks its etc type as ingredient.
 */
namespace ObleBex
{
    /// <summary>
    /// 재료
    /// </summary>
    public class CIngredientItem : CEtcItem
    {
        public CIngredientItem()
        {
            MemEtcType = eEtcType.INGREDIENT;
        }
    }
}
