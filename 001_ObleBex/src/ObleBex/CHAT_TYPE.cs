namespace ObleBex
{
	public enum CHAT_TYPE
	{
		eChat_Type_Guild,
		eChat_Type_Its_My,
		eChat_Type_MyWhisper,
		eChat_Type_None,
		eChat_Type_Normal,
		eChat_Type_Notice,
		eChat_Type_Whisper,
	}
}
