/*
 * Binds one soldier slot widget to its named child labels, rank sprite and texture, and keeps the
 * soldier's key, id, rank and enchant level alongside what is shown. The GameObject constructor
 * has to run first, because SetData, DefaultData and ChangeEnchant all write through the child
 * references it collects. SetData fills the slot, sets MemDataOn and plays a sound. A click on a
 * filled slot calls DefaultData, which blanks the slot, restores placeholder text and clears
 * MemDataOn. Clicks on an empty slot do nothing.
 */
using UnityEngine;
using ObleBex;

namespace ObleBex
{
    public class cSoldierEnchantData
    {
        private GameObject MemObject = null;
        private UIButton MemObjectBtn = null;

        public uint MemPk = 0;
        public int MemID = 0;

        /// <summary>
        /// Scratch vector reused by SetData to set the rank sprite's local position without
        /// allocating a new one each time.
        /// </summary>
        Vector3 MemPosition = Vector3.zero;

        public UILabel MemEnchant = null;
        UILabel MemLevel = null;
        UILabel MemName = null;
        UISprite MemRank = null;
        UITexture MemTex = null;
        UILabel MemText = null;

        public int MemRankInt = 0;
        public int MemEnchantInt = 0;
        public bool MemDataOn = false;

        /// <summary>
        /// Leaves every widget reference null, so any later call that touches a label or sprite
        /// throws NullReferenceException.
        /// </summary>
        public cSoldierEnchantData()
        {
        }

        public cSoldierEnchantData(GameObject obj_)
        {
			MemObject = obj_;
			MemObjectBtn = obj_.GetComponent<UIButton>();
			// The click handler goes on the button's own GameObject, which BtnClick then
			// identifies by name.
			UIEventListener.Get(MemObjectBtn.transform.gameObject).onClick = BtnClick;

			// Only direct children are scanned. A child whose name matches no case is ignored, and
			// a missing child leaves its field null.
			for (int i = 0; i < obj_.transform.childCount; ++i)
			{
				GameObject Child = obj_.transform.GetChild(i).gameObject;

				switch (Child.name)
				{
					case "enchant":
						MemEnchant = Child.GetComponent<UILabel>();
						break;
					case "level":
						MemLevel = Child.GetComponent<UILabel>();
						break;
					case "name":
						MemName = Child.GetComponent<UILabel>();
						break;
					case "rank":
						MemRank = Child.GetComponent<UISprite>();
						break;
					case "tex":
						MemTex = Child.GetComponent<UITexture>();
						break;
					case "text":
						MemText = Child.GetComponent<UILabel>();
						// Keeps x and z and moves the text label to y = 67 inside the slot.
						MemText.transform.localPosition = new Vector3(MemText.transform.localPosition.x, 67.0f, MemText.transform.localPosition.z);
						break;
				}
			}
        }

        void BtnClick(GameObject obj, object data_)
        {
			// Empty slots ignore clicks, so DefaultData only runs on a slot that SetData has
			// filled.
			if (!MemDataOn)
			{
				return;
			}

			if (obj.name == "SoldierSlot1")
			{
			}

			if (obj.name == "SoldierSlot0")
			{
			}

			DefaultData();
        }

        public void DefaultData()
        {
            MemPk = 0;
            MemID = 0;
            MemRankInt = 0;
            MemEnchantInt = 0;

            MemEnchant.text = string.Empty;
            MemLevel.text = string.Empty;
            MemName.text = string.Empty;
            MemRank.fillAmount = 0;
            MemTex.sellectTextureNum = 0;

            // The placeholder depends on the slot object's name: SoldierSlot0 gets game text 1512
            // and every other slot gets 1481.
            if (MemObject.name == "SoldierSlot0")
            {
                MemText.text = COtherGameTextXml.GetInstance.GetGameTextData(1512);
            }

            else
            {
                MemText.text = COtherGameTextXml.GetInstance.GetGameTextData(1481);
            }

			MemDataOn = false;
        }

        public void ChangeEnchant(int enchant_)
        {
            // Always writes the prefix, so 0 shows as "+0", unlike SetData, which blanks a zero
            // enchant.
            MemEnchant.text = "+"+enchant_;

            MemEnchantInt = enchant_;
        }

        public void SetData(uint pk_,int id_,int enchant_,string level_,string name_,int rank_,int texnum_)
        {
            MemPk = pk_;
            MemID = id_;
            MemEnchantInt = enchant_;
            MemRankInt = rank_;

            if (enchant_ == 0)
            {
                MemEnchant.text = string.Empty;
            }

            else
            {
                MemEnchant.text = "+"+enchant_;
            }

            // The level string is prefixed as given, e.g. "12" becomes "LV.12".
            MemLevel.text = "LV."+level_;
            MemName.text = name_;
            MemText.text = string.Empty;

            // Ranks 1 to 6 fill the sprite in roughly sixths and shift it left as it grows, e.g.
            // rank 3 gives fill 0.5 at x = 33 and rank 6 gives fill 1 at x = 0. Rank 0 empties it
            // without moving it, and any other value leaves both as they were.
            switch (rank_)
            {
                case 0:
                    MemRank.fillAmount = 0;
                    break;
                case 1:
                    MemRank.fillAmount = 0.17f;
                    MemPosition.Set(55, -55, -10);
                    MemRank.transform.localPosition = MemPosition;
                    break;
                case 2:
                    MemRank.fillAmount = 0.34f;
                    MemPosition.Set(43, -55, -10);
                    MemRank.transform.localPosition = MemPosition;
                    break;
                case 3:
                    MemRank.fillAmount = 0.5f;
                    MemPosition.Set(33, -55, -10);
                    MemRank.transform.localPosition = MemPosition;
                    break;
                case 4:
                    MemRank.fillAmount = 0.67f;
                    MemPosition.Set(21.5f, -55, -10);
                    MemRank.transform.localPosition = MemPosition;
                    break;
                case 5:
                    MemRank.fillAmount = 0.84f;
                    MemPosition.Set(11, -55, -10);
                    MemRank.transform.localPosition = MemPosition;
                    break;
                case 6:
                    MemRank.fillAmount = 1;
                    MemPosition.Set(0, -55, -10);
                    MemRank.transform.localPosition = MemPosition;
                    break;

            }

            MemTex.sellectTextureNum = texnum_;
            MemDataOn = true;

			// Looks the sound manager up by object name on every call.
			GameObject.Find("SoundManager").GetComponent<Soundmanager>().OneShotPlay("ETC_0014");
        }
    }
}
