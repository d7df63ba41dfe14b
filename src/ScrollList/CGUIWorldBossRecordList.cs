/*
 * Fills one row of a world boss damage record: a title marking the boss's creator and killer, the
 * player's damage, level and name, and a rank label whose gradient depends on position. SetData
 * binds widgets once through FindObject and resets the title before applying the creator and
 * killer checks. Players are matched by character key or by nickname, after NUL characters are
 * removed from each name.
 */
using System;
using ObleBex;

namespace ScrollList
{
    public class CGUIWorldBossRecordList : cUIScrollListBase
    {
        private UnityEngine.GameObject ThisObj;
        private UILabel MemAccountDamage;
        private UILabel MemLevel;
        private UILabel MemName;
        private UILabel MemRank;
        private UILabel MemTitle;
        private UILabel MemTitle2;

        /// <summary>
        /// Gradient pairs for the title, Finish for the killer and Find for the creator, and for
        /// the rank label: first, second and third place, then all others.
        /// </summary>
        private UnityEngine.Color MemFinishTitle_up = new UnityEngine.Color(0.68f, 0.18f, 0.99f);
        private UnityEngine.Color MemFinishTitle_down = new UnityEngine.Color(0.93f, 0.58f, 0.99f);
        private UnityEngine.Color MemFindTitle_up = new UnityEngine.Color(0.17f, 0.98f, 0.19f);
        private UnityEngine.Color MemFindTitle_down = new UnityEngine.Color(0.6f, 0.99f, 0.48f);
        private UnityEngine.Color MemFirst_up = new UnityEngine.Color(1.0f, 0.72f, 0.05f);
        private UnityEngine.Color MemFirst_down = new UnityEngine.Color(1.0f, 0.89f, 0.21f);
        private UnityEngine.Color MemSecond_up = new UnityEngine.Color(0.52f, 0.59f, 0.64f);
        private UnityEngine.Color MemSecond_down = new UnityEngine.Color(0.91f, 0.96f, 0.99f);
        private UnityEngine.Color MemThrid_up = new UnityEngine.Color(0.79f, 0.28f, 0.0f);
        private UnityEngine.Color MemThrid_down = new UnityEngine.Color(1.0f, 0.78f, 0.5f);
        private UnityEngine.Color MemOther_up = new UnityEngine.Color(1.0f, 1.0f, 1.0f);
        private UnityEngine.Color MemOther_down = new UnityEngine.Color(1.0f, 1.0f, 1.0f);

        /// <summary>
        /// Solid rank colors: white for the top three, MemOtherColor for rank four and beyond.
        /// </summary>
        private UnityEngine.Color MemNOtherColor = new UnityEngine.Color(1.0f, 1.0f, 1.0f);
        private UnityEngine.Color MemOtherColor = new UnityEngine.Color(0.73f, 0.49f, 0.3f);

        public CGUIWorldBossRecordList() { }

        public void SetData(int index_, uint createpk_, string createnick_, string killnick_, stDamageInfo data_)
        {
            if (ThisObj == null)
            {
                FindObject();
            }

            // Title text, gradient and second title are reset on every call, so a row that is
            // filled again keeps nothing from its previous entry.
            MemTitle.text = string.Empty;

            MemTitle.gradientTop = UnityEngine.Color.white;
            MemTitle.gradientBottom = UnityEngine.Color.white;

            MemTitle2.gameObject.SetActive(false);

            string nickname = data_.nick.Replace("\0", string.Empty);
            createnick_ = createnick_.Replace("\0", string.Empty);
            killnick_ = killnick_.Replace("\0", string.Empty);

            // The checks run in order: a creator gets text 1676 with the creator gradient, a
            // killer gets 1698 with the killer gradient instead, and a player who is both gets the
            // creator title back plus title2, which FindObject filled with text 1698, so both
            // show.
            if (data_.charpk == createpk_ || nickname == createnick_)
            {
                MemTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1676);
                MemTitle.gradientTop = MemFindTitle_up;
                MemTitle.gradientBottom = MemFindTitle_down;
            }

            if (killnick_ == nickname)
            {
                MemTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1698);

                MemTitle.gradientTop = MemFinishTitle_up;
                MemTitle.gradientBottom = MemFinishTitle_down;
            }

            if (data_.charpk == createpk_ || nickname == createnick_)
            {
                if (killnick_ == nickname)
                {
                    MemTitle.text = COtherGameTextXml.GetInstance.GetGameTextData(1676);
                    MemTitle.gradientTop = MemFindTitle_up;
                    MemTitle.gradientBottom = MemFindTitle_down;
                    MemTitle2.gameObject.SetActive(true);
                }
            }

            MemAccountDamage.text = ComputeMoney.GetInstance.Getmoney(data_.damage);
            MemLevel.text = "Lv." + data_.level.ToString();
            MemName.text = nickname;
            // Rank tint is reset to white first; indexes 0, 1 and 2 get the first, second and
            // third gradients, and higher indexes get the white gradient plus MemOtherColor. A
            // negative index matches none and keeps the previous gradient.
            MemRank.color = MemNOtherColor;
            if (index_ == 0)
            {
                MemRank.gradientTop = MemFirst_up;
                MemRank.gradientBottom = MemFirst_down;
            }

            if (index_ == 1)
            {
                MemRank.gradientTop = MemSecond_up;
                MemRank.gradientBottom = MemSecond_down;
            }

            if (index_ == 2)
            {
                MemRank.gradientTop = MemThrid_up;
                MemRank.gradientBottom = MemThrid_down;
            }

            if (index_ > 2)
            {
                MemRank.gradientTop = MemOther_up;
                MemRank.gradientBottom = MemOther_down;
                MemRank.color = MemOtherColor;
            }

            // Rank is shown 1-based: index 0 gives "1" followed by game text 1776.
            MemRank.text = (index_ + 1).ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1776);
        }

        /// <summary>
        /// Binds widgets by child path and writes the fixed damage caption and the title2 text
        /// once.
        /// </summary>
        private void FindObject()
        {
            ThisObj = this.gameObject;

            ThisObj.transform.Find("accuntdamage").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1939);
            MemAccountDamage = ThisObj.transform.Find("accuntdamage2").GetComponent<UILabel>();
            MemLevel = ThisObj.transform.Find("level").GetComponent<UILabel>();
            MemName = ThisObj.transform.Find("name").GetComponent<UILabel>();
            MemRank = ThisObj.transform.Find("rank").GetComponent<UILabel>();
            MemTitle = ThisObj.transform.Find("title").GetComponent<UILabel>();
            MemTitle2 = ThisObj.transform.Find("title2").GetComponent<UILabel>();
            MemTitle2.text = COtherGameTextXml.GetInstance.GetGameTextData(1698);
        }
    }
}
