public class CCameraZoom
{
}
