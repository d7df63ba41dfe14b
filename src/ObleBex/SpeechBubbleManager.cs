/*
 * Creates and tracks chat speech bubbles above world objects. CSpeechBubbleData sizes the
 * SpeechBubble prefab to the text, instantiates it and parents it under the target's "Dummy_ID"
 * transform. It also adds a CSpeechBubble component that destroys the bubble after six seconds and
 * then calls RemoveBubble with its id. CspeechBubbleManager is a lazily created singleton with one
 * bubble per object id, so a new message from the same id replaces the old bubble.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	public class CSpeechBubbleData
	{	
		GameObject MemSpeechBubble;
		GameObject MemTargetObj;
		Transform MemDummyID = null;
		UILabel MemBubbleText;
		Vector3 MemSetVector = Vector3.zero;

		public CSpeechBubbleData()
		{}

		public void SetSpeechBubble(ulong DummyID_, string str_)
		{
			// Text and sprite sizes are set on the loaded prefab before it is instantiated, so the
			// clone carries the measured layout.
			GameObject BubbleObj = (GameObject)Resources.Load("UIPrefab/SpeechBubble");
			UILabel MemTextLabel = BubbleObj.transform.FindChild("SpeechBubble/Text").GetComponent<UILabel>();
			UISprite MemBubbleSprite = BubbleObj.transform.FindChild("SpeechBubble/Bubble").GetComponent<UISprite>();
			UISprite MemSpeechTail = BubbleObj.transform.FindChild("SpeechBubble/Tail").GetComponent<UISprite>();
			
			Vector3 MemTail = new Vector3();
			
			MemTextLabel.text = str_;
			
			// Width is the printed text width with a floor of 100, plus 30; height is the printed
			// height plus 30. Example: text 60 by 20 gives a 130 by 50 bubble.
			int MemBulbleWidth	= (int)MemTextLabel.printedSize.x;

			if (MemBulbleWidth < 100)
			{
				MemBulbleWidth = 100;
			}
			
			MemBubbleSprite.width = MemBulbleWidth + 30;
			MemBubbleSprite.height = (int)MemTextLabel.printedSize.y + 30;
			
			// The tail's y is the bubble's y minus half the bubble height and half the tail
			// height, so the tail's top edge meets the bubble's bottom edge.
			MemTail.Set(MemBubbleSprite.transform.localPosition.x, MemBubbleSprite.transform.localPosition.y - MemBubbleSprite.height / 2f - MemSpeechTail.height / 2f, 0);
			MemSpeechTail.transform.localPosition = MemTail;
			
			MemSpeechBubble = (GameObject)Object.Instantiate(BubbleObj);
			MemBubbleText = MemSpeechBubble.transform.FindChild("SpeechBubble/Text").GetComponent<UILabel>();
			BubbleObj = null;
			MemTextLabel = null;
			MemBubbleSprite = null;
			MemSpeechTail = null;
			
			MemSpeechBubble.layer = LayerMask.NameToLayer("NickName");

			// If the id is not found or the object has no dummy, MemDummyID stays null and the
			// bubble is placed at the scene root with the same local transform.
			if(AllObjectManager.GetInstance.MemObjectList.ContainsKey(DummyID_) == true)
			{
				MemTargetObj = AllObjectManager.GetInstance.MemObjectList[DummyID_].MemGameObject;
				MemDummyID = null;
				
				if(null != MemTargetObj)MemDummyID = CGUIPrefabManager.GetInstance.FindChildALL(MemTargetObj.transform, "Dummy_ID");
			}
			
			CNewBillBoard NewBillBoard = MemSpeechBubble.AddComponent<CNewBillBoard>();
			NewBillBoard.BillBoardFlag = true;
			
			MemSpeechBubble.transform.parent = MemDummyID;
			
			MemSetVector.Set(0.013f, 0.013f, 0.013f);
			MemSpeechBubble.transform.localScale = MemSetVector;
			
			MemSetVector.Set(0.0f,0.0f,0.6f);
			MemSpeechBubble.transform.localPosition = MemSetVector;
			
			MemSetVector.Set(10.0f,0.0f,0.0f);
			MemSpeechBubble.transform.FindChild("SpeechBubble").transform.localPosition = MemSetVector;
			
			// MemID lets the bubble's own timer remove this entry from the manager after it
			// destroys itself.
			MemSpeechBubble.AddComponent<CSpeechBubble>();
			MemSpeechBubble.GetComponent<CSpeechBubble>().MemID = DummyID_;
		}

		/// <summary>
		/// Restarts the six-second timer and swaps the text, toggling the object off and on around
		/// the change; the bubble and tail sizes are not recomputed.
		/// </summary>
		public void ReSet(string str_)
		{
			if(null != MemSpeechBubble && null != MemSpeechBubble.GetComponent<CSpeechBubble>())
			{
				MemSpeechBubble.GetComponent<CSpeechBubble>().Reset();

				MemSpeechBubble.SetActive(false);

				MemBubbleText.text = str_;

				MemSpeechBubble.SetActive(true);
			}
		}

		public void SpeechBubbleDestroy()
		{
			if(null != MemSpeechBubble)
			{
				Object.Destroy(MemSpeechBubble);
			}
		}

	}

	public class CspeechBubbleManager
	{
		public byte Mempartystate = 0;
		public bool MemBtnflag = false;
		private static CspeechBubbleManager instance;
		public uint MemEventIndexKey = 0;

		private Dictionary<ulong, CSpeechBubbleData> SpeechbubbleTarget = new Dictionary<ulong, CSpeechBubbleData>();

		public CspeechBubbleManager() { }

		public static CspeechBubbleManager Getinstance
		{
			get
			{
				if (instance == null)
				{
					instance = new CspeechBubbleManager();
				}
				return instance;
			}  
		}

		public void SpeechbubbleClear()
		{
			foreach (var Data in SpeechbubbleTarget)
			{
				Data.Value.SpeechBubbleDestroy();
			}
			SpeechbubbleTarget.Clear();
		}
		
		/// <summary>
		/// An existing bubble for this id is destroyed and replaced by a new one, so only the
		/// latest message shows and its lifetime starts over.
		/// </summary>
		public void AddUserSpeechBubble(ulong ID_, string str_)
		{
			if(SpeechbubbleTarget.ContainsKey(ID_) == true)
			{
				SpeechbubbleTarget[ID_].SpeechBubbleDestroy();
				
				SpeechbubbleTarget.Remove(ID_);
				
				CSpeechBubbleData temData = new CSpeechBubbleData();
				
				temData.SetSpeechBubble(ID_, str_);
				
				SpeechbubbleTarget[ID_] = temData;
			}
			else
			{
				CSpeechBubbleData Data = new CSpeechBubbleData();
				Data.SetSpeechBubble(ID_, str_);
				SpeechbubbleTarget[ID_] = Data;
			}
		}

		/// <summary>
		/// Only drops the map entry; CSpeechBubble calls this right after destroying its own
		/// GameObject.
		/// </summary>
		public void RemoveBubble(ulong id_)
		{
			if(SpeechbubbleTarget.ContainsKey(id_) == true)
			{
				SpeechbubbleTarget.Remove(id_);
			}
		}
	}
}
