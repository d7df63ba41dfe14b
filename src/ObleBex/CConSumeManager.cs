/*
 * Keeps one shared manager that holds four consume slot records, each a CConSumeOneData to
 * CConSumeFourData object. The manager is created on first access through GetInstance. Each slot
 * has three methods with the same pattern. The Add method replaces the slot's item and index but
 * adds to its count. The Count method overwrites the count. The Get method returns the live
 * record, so changes a caller makes through it change the manager's state.
 */
namespace ObleBex
{
    public class CConSumeManager
    {
        static CConSumeManager Instance = null;
        CConSumeOneData MemConSumeOne = new CConSumeOneData();
        CConSumeTwoData MemConSumeTwo = new CConSumeTwoData();
        CConSumeThreeData MemConSumeThree = new CConSumeThreeData();
        CConSumeFourData MemConSumeFour = new CConSumeFourData();

        // 인스턴스 얻기
        public static CConSumeManager GetInstance
        {
            get
            {
                // Created lazily on the first read, so every caller after that gets this same
                // object.
                if (Instance == null)
                    Instance = new CConSumeManager();
                return Instance;
            }
        }

        /*
         * Conusme 1
         */

        public void ConSumeOneAdd(CBaseItem item_, int index_, int count_)
        {
            MemConSumeOne.MemBaseItem = item_;
            MemConSumeOne.MemItemIndex = index_;
            // The count accumulates rather than being replaced. Adding 3 and then 2 leaves 5, even
            // if a different item was passed the second time, so callers reset it with
            // ConSumeOneCount when a fresh total is needed.
            MemConSumeOne.MemItemCount += count_;
        }

        public void ConSumeOneCount(int count_)
        {
            // Overwrites the count outright, for example to zero after use, without touching the
            // item or index.
            MemConSumeOne.MemItemCount = count_;
        }

        public CConSumeOneData GetConSumeOne()
        {
            // Returns the stored object itself, so field changes made by the caller are seen by
            // later Add and Get calls.
            return MemConSumeOne;
        }

        /*
         * Conusme 2
         */

        public void ConSumeTwoAdd(CBaseItem item_, int index_, int count_)
        {
            MemConSumeTwo.MemBaseItem = item_;
            MemConSumeTwo.MemItemIndex = index_;
            // The count is added here as in slot one, so it keeps growing until ConSumeTwoCount
            // sets it.
            MemConSumeTwo.MemItemCount += count_;
        }

        public void ConSumeTwoCount(int count_)
        {
            MemConSumeTwo.MemItemCount = count_;
        }

        public CConSumeTwoData GetConSumeTwo()
        {
            return MemConSumeTwo;
        }

        /*
* Conusme 3
*/

        public void ConSumeThreeAdd(CBaseItem item_, int index_, int count_)
        {
            MemConSumeThree.MemBaseItem = item_;
            MemConSumeThree.MemItemIndex = index_;
            MemConSumeThree.MemItemCount += count_;
        }

        public void ConSumeThreeCount(int count_)
        {
            MemConSumeThree.MemItemCount = count_;
        }

        public CConSumeThreeData GetConSumeThree()
        {
            return MemConSumeThree;
        }

        /*
* Conusme 4
*/

        public void ConSumeFourAdd(CBaseItem item_, int index_, int count_)
        {
            MemConSumeFour.MemBaseItem = item_;
            MemConSumeFour.MemItemIndex = index_;
            // The count adds up as in the other slots, while the item and index are replaced.
            MemConSumeFour.MemItemCount += count_;
        }

        public void ConSumeFourCount(int count_)
        {
            MemConSumeFour.MemItemCount = count_;
        }

        public CConSumeFourData GetConSumeFour()
        {
            return MemConSumeFour;
        }
    }
}
