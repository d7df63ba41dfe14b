public class CDebug
{
}
