/*
 * Keeps a chat history of at most 50 messages in three parallel lists of text, nickname and type,
 * all sharing one index. When the history is full, the oldest message is dropped. Init must run
 * before AddChat, and Release sets the lists to null, so Init is needed again after it.
 */
namespace ObleBex
{
   using System;
   using System.Collections.Generic;
   using System.Linq;

   public class ChatBase
   {
      List<string> MemChatList;
      List<string> MemNickName;
      List<byte> MemType; // 0 채팅 ,1 귓말 ,2.현재위치 ,3.가입된 사제단명 
      int MemCount = 50;

      public ChatBase()
      {
      }

      public void Init()
      {
         MemChatList = new List<string>();
         MemNickName = new List<string>();
         MemType = new List<byte>();
      }

      public void AddChat( string  name_, string data_, byte datatype_)
      {
         // A null message is ignored; a null name is stored as it is.
         if (null == data_)
            return;

         if (MemCount > MemChatList.Count)
         {
            MemChatList.Add(data_);
            MemType.Add(datatype_);
			MemNickName.Add(name_);
         }
         else
         {
            // When the history is full, index 0 is removed from all three lists to keep them
            // aligned. For example, adding a 51st message drops the first one and the count stays
            // at 50.
            MemChatList.RemoveAt(0);
            MemType.RemoveAt(0);
            MemNickName.RemoveAt(0);

            MemChatList.Add(data_);
            MemType.Add(datatype_);
			MemNickName.Add(name_);
         }
      }

      public void DataClear()
      {
         MemChatList.Clear();
         MemNickName.Clear();
         MemType.Clear();
      }

      public List<string> GetAllChatData
      {
         // These getters return the live lists, not copies.
         get { return MemChatList; }
      }
      public List<byte> GetAllChatType
      {
         get { return MemType; }
      }

	   public List<string> GetAllNickName
	   {
         get { return MemNickName; }
	   }

      public void Release()
      {
         MemChatList.Clear();
         MemNickName.Clear();
         MemType.Clear();
         MemChatList = null;
         MemNickName = null;
         MemType = null;
      }
   }
}
