/*
 * Row showing one customer-service inquiry and its answer status. On the first SetData call,
 * MemRoot is still null, so FindObject sets the fixed labels and caches the inquiry label, the GM
 * label and the OK button, wiring the given delegate to that button. Later calls only refresh the
 * title, the status text and the button's parameter.
 */
using UnityEngine;
using AsyncSocketSampleApp;

namespace ScrollList
{
    using ObleBex;

    // 문의내역 보기 창
    class CGMAnswers_Bar : cUIScrollListBase
    {
        // 문의 사항

        GameObject MemRoot;

        UILabel MemInquiryText;

        UILabel MemGMText;
        GameObject MemOkBtn;

        /// <summary>
        /// The delegate is bound only on the first call, so a different delegate passed later is
        /// ignored.
        /// </summary>
        public void SetData(CNGUICustomerServicePopUpWin.JsonComplaintListData data_, UIEventListener.VoidDelegate delegate_)
        {
            if (null == MemRoot)
            {
                FindObject(delegate_);
            }

            // The complaint id becomes the data the OK button's delegate receives.
            UIEventListener.Get(MemOkBtn).parameter = data_.complaintid;

            MemInquiryText.text = data_.title;

            // CONTENT는 건너띔
            int GMTextNum = "1" == data_.status ? 2183 : 2167;
            // Status is compared as a string: "1" picks text 2183, and any other value, null
            // included, picks 2167.
            MemGMText.text = COtherGameTextXml.GetInstance.GetGameTextData(GMTextNum);
        }

        private void ClickReward(GameObject go, object data_)
        {
        }

        /// <summary>
        /// Scans only direct children by name, and the fixed title texts are written once here
        /// rather than on every SetData.
        /// </summary>
        public void FindObject(UIEventListener.VoidDelegate delegate_)
        {
            MemRoot = gameObject;

            for (int i = 0; i < MemRoot.transform.childCount; ++i)
            {
                var MemTrans = MemRoot.transform.GetChild(i);
                switch(MemTrans.name)
                {
                    case ("InquiryTitle"):
                        MemTrans.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2158);
                        break;
                    case ("InquiryText"):
                        MemInquiryText = MemTrans.GetComponent<UILabel>();
                        break;
                    case("GMTitle"):
                        MemTrans.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2164);
                        break;
                    case("GMText"):
                        MemGMText = MemTrans.GetComponent<UILabel>();
                        break;
                    case ("Text"):
                        MemTrans.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2168);
                        break;
                    case "OK_Btn":
                        MemOkBtn = MemTrans.gameObject;
                        MemOkBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2182);
                        UIEventListener.Get(MemOkBtn).onClick = delegate_;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
