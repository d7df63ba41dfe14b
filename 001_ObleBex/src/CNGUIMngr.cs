public class CNGUIMngr
{
}
