namespace ObleBex
{
	/// <summary>
	/// What CPopupManager.PopUpOpen was asked to show. CGUIPopUp reads it when it opens and binds
	/// the delegates to its buttons, so a click runs them with MemData.
	/// </summary>
	public class CPopupData
	{
		public ePopupType MemType = ePopupType.SMALL;
		public string MemName = string.Empty;
		public string MemBody = string.Empty;
		public string MemOktext = string.Empty;
		public string MemCanceltext = string.Empty;
		public ePopUpWhere MemWhere = ePopUpWhere.NONE;
		public object MemData = null;
		public UIEventListener.VoidDelegate MemOkdelegate = null;
		public UIEventListener.VoidDelegate MemCancledelegate = null;
		// 0 keeps the label's own size.
		public int MemFontSize = 0;
		// The two amounts of a TWOREWARD popup.
		public int MemOneValue = 0;
		public int MemTwoValue = 0;

		public CPopupData()
		{
		}

		public CPopupData(ePopupType type_, string name_, string body_, string oktext_, string canceltext_, ePopUpWhere where_, object data_, UIEventListener.VoidDelegate okdelegate_, UIEventListener.VoidDelegate candelegate_)
		{
			MemType = type_;
			MemName = name_;
			MemBody = body_;
			MemOktext = oktext_;
			MemCanceltext = canceltext_;
			MemWhere = where_;
			MemData = data_;
			MemOkdelegate = okdelegate_;
			MemCancledelegate = candelegate_;
		}
	}
}
