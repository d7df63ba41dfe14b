public class cUIScrollListBase
{
	public virtual void Update() { }

}
