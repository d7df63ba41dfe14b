/// <summary>
/// Chat line type: the type_ byte of _stChattingData and of a chat request. Its_My and MyWhisper
/// are the player's own lines, Notice is a system line.
/// </summary>
public enum CHAT_TYPE
{
	eChat_Type_None = 0,
	eChat_Type_Normal = 1,
	eChat_Type_Whisper = 2,
	eChat_Type_Guild = 3,
	eChat_Type_Notice = 4,
	eChat_Type_MyWhisper = 5,
	eChat_Type_Its_My = 6,
}
