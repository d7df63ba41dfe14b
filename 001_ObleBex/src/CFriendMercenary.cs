public class CFriendMercenary
{
}
