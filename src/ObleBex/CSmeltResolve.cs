/*
 * Works out the displayed money cost of card operations on soldier data, and for enchanting also
 * the success rate, from XML-loaded tables, with ComputeMoney formatting the amounts. A single
 * lazily created instance is reached through GetInstance.
 */
using UnityEngine;
namespace ObleBex
{
    public class CSmeltResolve
    {
        static CSmeltResolve Instance;

        public CSmeltResolve() { }

        public static CSmeltResolve GetInstance
        {
            get
            {
                if (Instance == null)
                {
                    Instance = new CSmeltResolve();
                }
                return Instance;
            }
        }

        /// <summary>
        /// 강화 값 받아오기
        /// </summary>
        public void GetNeedCardSmelt(CSoldierDataBase data1_, CSoldierDataBase data2_, ref string money_, ref float rate_)
        {
            // The cost comes from the enchant expense table, looked up by the target card's rank
            // and its current enchant level.
            int t = COtherXMLParser.GetInstance.GetCardEnchantExpense((int)data1_.mercenaryBase_.MemRank, data1_.enchant_);
            money_ = ComputeMoney.GetInstance.Getmoney(t);
            int ass = (int)data1_.mercenaryBase_.MemRank;
            int rank2_ = (int)data2_.mercenaryBase_.MemRank;
            // The rate index is how many ranks the material card sits below the target, and an
            // equal or higher material gives 0. For example, target rank 4 with material rank 2
            // gives index 2. A gap above 5 matches no branch and leaves rate_ as the caller passed
            // it.
            if (ass <= rank2_)
            {
                rate_ = COtherXMLParser.GetInstance.GetCardChantPercent(0);
            }
            else if (rank2_ == ass - 1)
            {
                rate_ = COtherXMLParser.GetInstance.GetCardChantPercent(1);
            }
            else if (rank2_ == ass - 2)
            {
                rate_ = COtherXMLParser.GetInstance.GetCardChantPercent(2);
            }
            else if (rank2_ == ass - 3)
            {
                rate_ = COtherXMLParser.GetInstance.GetCardChantPercent(3);
            }
            else if (rank2_ == ass - 4)
            {
                rate_ = COtherXMLParser.GetInstance.GetCardChantPercent(4);
            }
            else if (rank2_ == ass - 5)
            {
                rate_ = COtherXMLParser.GetInstance.GetCardChantPercent(5);
            }

            // This check runs after the rank branches, so it overrides whatever rate they chose.
            if (data1_.enchant_ == 5) // 5강이면 확률 0 고정
            {
                rate_ = 0;
            }
        }
        /// <summary>
        /// 조합 값 받아오기
        /// </summary>
        public void GetNeedCardMix(CSoldierDataBase data1_, ref string money_)
        {
            // Ranks 1 to 5 pick 5000 to 100000 in order, and rank 0 is clamped to the first entry.
            int rank = (int)data1_.mercenaryBase_.MemRank - 1;
            int[] t = new int[5] { 5000, 15000, 25000, 50000, 100000 };
            money_ = ComputeMoney.GetInstance.Getmoney(t[Mathf.Max(0, rank)]);
        }
        /// <summary>
        /// 특성 값 받아오기
        /// </summary>
        public void GetNeedCardBreakthrough(CSoldierDataBase data1_, ref string money_)
        {
            int rank = (int)data1_.mercenaryBase_.MemRank;
            // For example, rank 3 with overbreak 0 gives 900 * (9 - 3) + 4000 = 9400, and with
            // overbreak 1 it gives 900 * 15 + 4000 = 17500.
            int t = 900 * (rank * rank * (data1_.overbreak + 1) - 3) + 4000;
            money_ = ComputeMoney.GetInstance.Getmoney(t);
        }
    }
};
