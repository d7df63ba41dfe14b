public class CMyFriendData
{
}
