public class RESULT
{
}
