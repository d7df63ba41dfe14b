/*
 * Wraps the mail detail popup, whose widgets it finds by name among the root's direct children.
 * The mailbox fills the popup with SetData from a CData and shows or hides it with SetEnable. The
 * close button and the receive button both hide it again.
 */
namespace ObleBex
{
    using UnityEngine;

    /// ///////////////////////////////////////////////////
    /// <summary>
    /// 메일 상세보기 팝업
    /// </summary>
    internal class CNGUIMailDetailPopup
    {
        private GameObject MemRoot;
        /// <summary>
        /// 타이틀 라벨
        /// </summary>
        private UILabel MemTitleLabel;
        /// <summary>
        /// 상세 내용 라벨
        /// </summary>
        private UILabel MemDetailText;
        /// <summary>
        /// 보상 아이템 이미지
        /// </summary>
        private UITexture ItemImg;
        /// <summary>
        /// 보상 아이템 텍스트
        /// </summary>
        private UILabel MemItemText;
        /// <summary>
        /// 수령하기 버튼
        /// </summary>
        private GameObject MemBottonIn;
        /// <summary>
        /// 닫기 버튼
        /// </summary>
        private GameObject MemBottonOut;

        public CNGUIMailDetailPopup(Transform root_)
        {
            this.MemRoot = root_.gameObject;

            // Only direct children are scanned, and a child with any other name is ignored;
            // SetData writes to the four display widgets and Botton_In, so those children must be
            // present.
            for (int i = 0; i < root_.childCount; ++i)
            {
                Transform child = root_.transform.GetChild(i);
                switch(child.name)
                {
                case "TitleLabel":
                    this.MemTitleLabel = child.GetComponent<UILabel>();
                    break;
                case "DetailText":
                    this.MemDetailText = child.GetComponent<UILabel>();
                    break;
                case "ItemImg":
                    this.ItemImg = child.GetComponent<UITexture>();
                    break;
                case "ItemText":
                    this.MemItemText = child.GetComponent<UILabel>();
                    break;
                // The receive button's handler is set again for each mail in SetData, while the
                // close button is wired only once here.
                case "Botton_In":
                    this.MemBottonIn = child.gameObject;
                    child.FindChild("text").GetComponent<UILabel>().text =  COtherGameTextXml.GetInstance.GetGameTextData(1855);
                    break;
                case "Botton_Out":
                    this.MemBottonOut = child.gameObject;
                    child.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1717);
                    UIEventListener.Get(this.MemBottonOut).onClick = this.ClickClose;
                    break;
                }
            }
        }

        /// <summary>
        /// 닫기 버튼
        /// </summary>
        private void ClickClose(GameObject obj_, object data_)
        {
            this.SetEnable(false);
        }

        /// <summary>
        /// 데이터 넣어주기
        /// </summary>
        public void SetData(CData data_)
        {
            this.MemTitleLabel.text = data_.TitleText;
            this.MemDetailText.text = data_.DetailText;
            this.ItemImg.sellectTextureNum = data_.ItemImgNum;
            this.MemItemText.text = data_.ItemText;
            // Assigning with = drops the handler of the mail shown before. Adding ClickClose after
            // it means the mail's receive handler runs first and then the popup closes.
            UIEventListener.Get(this.MemBottonIn).onClick = data_.DelegateReceiveMail;
            UIEventListener.Get(this.MemBottonIn).onClick += this.ClickClose;
        }
        /// <summary>
        /// 끄고 키기
        /// </summary>
        /// <param name="isEnabe_"></param>
        public void SetEnable(bool isEnabe_)
        {
            this.MemRoot.SetActive(isEnabe_);
        }

        /// <summary>
        /// 상세 데이터
        /// </summary>
        public class CData
        {
            /// <summary>
            /// Values handed over for one mail; DelegateReceiveMail becomes the receive button's
            /// first handler.
            /// </summary>
            public string TitleText;
            public string DetailText;
            public int ItemImgNum;
            public string ItemText;
            public UIEventListener.VoidDelegate DelegateReceiveMail;
        }

        /// <summary>
        /// Drops the cached widget references; MemRoot is kept, and nothing in the scene is
        /// destroyed.
        /// </summary>
        public void Destroy()
        {
            this.MemBottonOut = null;
            this.MemBottonIn = null;
            this.MemItemText = null;
            this.ItemImg = null;
            this.MemDetailText = null;
            this.MemTitleLabel = null;
        }
    }
}
