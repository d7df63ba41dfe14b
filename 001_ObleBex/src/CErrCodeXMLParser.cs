public class CErrCodeXMLParser
{
}
