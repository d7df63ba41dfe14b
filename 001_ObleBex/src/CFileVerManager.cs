public class CFileVerManager
{
}
