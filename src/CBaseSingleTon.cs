/// <summary>
/// Lazily creates one shared T per type argument on the first read of GetInstance, then returns
/// that same instance on every later read.
/// </summary>
public abstract class CBaseSingleTon<T> where T : class, new() 
{
	private static T m_Instance = null;
	public  static T GetInstance 
	{
		get
		{
			if (null == m_Instance)
			{
				m_Instance = new T();
			}

			return m_Instance;
		}
	}
}
