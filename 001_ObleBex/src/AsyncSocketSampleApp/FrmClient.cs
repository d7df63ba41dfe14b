namespace AsyncSocketSampleApp
{
	public class FrmClient
	{
	}
}
