namespace ObleBex
{
	public class CBattleBuffBase
	{
		public virtual bool Update() { return true; }
		public virtual void Release() { }

	}
}
