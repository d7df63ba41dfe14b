public class CFrameManager
{
}
