/*
 * Shows the result popup after an inventory material-take or decomposition, with the item's name,
 * icon, count and description. Init caches the child widgets by path and binds the OK button, so
 * it must run before SetData, FirstInit or Close, which all use those cached references. SetData
 * registers Close with the NGUI manager under the root object's name, shows the popup and a scene
 * effect, and fills the count and text according to the result type. Close unregisters that name,
 * hides the popup and effect, and resets the inventory sort and background.
 */
using UnityEngine;

namespace ObleBex
{
    public class CGUIInventoryResultPopup
    {
        GameObject MemObj;
        UIButton MemOkBtn;
        UILabel MemName;
        UILabel MemText;
        UILabel MemTitle;
        UITexture MemInfoTexture;
        UIImagesIcon MemInfoGrade;
        GameObject MemEffect;
        UILabel MemCount;

        /// <summary>
        /// Values are compared against the int type_ passed to SetData, so material is 0 and
        /// decomposition is 1.
        /// </summary>
        enum eResultType
        {
            material,
            decomposition
        };

        public CGUIInventoryResultPopup()
        {

        }


        /// <summary>
        /// Every child is resolved relative to obj_; FindChild returns null for a missing path, so
        /// the GetComponent call on it then throws.
        /// </summary>
        public void Init(Transform obj_)
        {
            MemObj = obj_.gameObject;
            MemName = obj_.FindChild("name").GetComponent<UILabel>();
            MemText = obj_.FindChild("explain").GetComponent<UILabel>();
            MemInfoTexture = obj_.FindChild("Info/tex_Item").GetComponent<UITexture>();
            MemInfoGrade = obj_.FindChild("Info/Grade").GetComponent<UIImagesIcon>();
            MemOkBtn = obj_.FindChild("OkBtn").GetComponent<UIButton>();

            MemOkBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1815);
            // Clicks are routed to Count, which closes only when the sender is named "OkBtn".
            UIEventListener.Get(MemOkBtn.gameObject).onClick = Count;

            MemTitle = obj_.FindChild("Titlie/text").GetComponent<UILabel>();
            MemCount = obj_.FindChild("Info/Count").GetComponent<UILabel>();

            // The effect is found from the scene root by absolute path, so it lives outside the
            // popup's hierarchy and is shown and hidden by hand.
            MemEffect = UnityEngine.GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-mixafter01").gameObject;
        }

        public void SetData(string nametext_, COwnItem data_, int type_)
        {
            // Registration happens before the null check, so it also occurs when data_ is null,
            // even though the popup is then not shown.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemObj.name, this.Close);

            if (null == data_)
                return;

            CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(true);
             CGUIInventoryMngr.GetInstance.SetItemPopUpOpenState(eInvenItemPopUpsOpen.eItem_dismantle_result_PopUp);

            MemObj.SetActive(true);
            MemInfoGrade.gameObject.SetActive(false);

            MemName.text = data_.MemBaseItem.MemItemName;

            MemInfoTexture.sellectTextureNum = data_.MemBaseItem.MemUINumber;

            MemTitle.text = nametext_;
            MemEffect.transform.localPosition = new Vector3(-200.0f, 0f, 0f);
            MemEffect.transform.localScale = new Vector3(350f, 350f, 0f);
            MemEffect.SetActive(true);

            // For 0 the count comes from the inventory manager's taken-material total; for 1 the
            // item's own count is used, e.g. count 3 gives "Name 3" followed by text 1530. Any
            // other value leaves the count and text labels unchanged.
            switch (type_)
            {
            case (int)eResultType.material:
                {
                    MemCount.text = CGUIInventoryMngr.GetInstance.GetTakeMaterialItemCount().ToString();

                    MemText.text = data_.MemBaseItem.MemExplan;

                    break;
                }
            case (int)eResultType.decomposition:
                {
                    MemCount.text = data_.MemCount.ToString();

                    MemText.text = data_.MemBaseItem.MemItemName + " " + data_.MemCount + COtherGameTextXml.GetInstance.GetGameTextData(1530);

                    break;
                }
            default:
                {

                    break;
                }
            }
        }

        /// <summary>
        /// Hides the popup and effect without unregistering the close delegate or resetting sort
        /// state.
        /// </summary>
        public void FirstInit()
        {
            MemEffect.SetActive(false);
            MemObj.SetActive(false);
        }


        public void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemObj.name);

            MemEffect.SetActive(false);

            MemObj.SetActive(false);
            // Closing restores the default item sort and the right-scroll sort to RightDefaultAll.
            CGUIInventoryMngr.GetInstance.ResetSort_Item();
            CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightDefaultAll);
            CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);
        }
        /// <summary>
        /// This overload matches the UI event delegate signature, so it can be bound directly to a
        /// click.
        /// </summary>
        public void Close(GameObject ptr_, object obj_)
        {
            Close();
        }

        public void Count(GameObject ptr_, object obj_)
        {
            if ("OkBtn" == ptr_.name)
            {
                Close();
            }
        }
    }
}
