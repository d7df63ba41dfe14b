/*
 * Holds the third consume slot's item, its index and its running count, which start as a new
 * CBaseItem and zeros.
 */
namespace ObleBex
{
    public class CConSumeThreeData
    {
        public CBaseItem MemBaseItem;
        public int MemItemIndex;
        public int MemItemCount;

        public CConSumeThreeData()
        {
            MemBaseItem = new CBaseItem();
            MemItemIndex = 0;
            MemItemCount = 0;
        }
    }
}
