public class CConnection_Confirm
{
}
