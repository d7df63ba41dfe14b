public class PrepareNormalConfig
{
}
