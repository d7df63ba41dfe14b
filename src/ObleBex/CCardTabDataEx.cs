/*
 * Empty holders for card-tab equip data; the constructors and EquipCard do nothing.
 */
using UnityEngine;

namespace ObleBex
{
   public class CCardTabEquipData
   {
      public CCardTabEquipData()
      {
      }
   }
	
   public class CCardTabDataEx
   {
      public CCardTabDataEx()
      {
      }
      public void EquipCard(CCardBaseData card_)
      {
      }
   }
}
