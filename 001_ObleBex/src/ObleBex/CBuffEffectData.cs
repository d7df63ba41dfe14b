namespace ObleBex
{
	public class CBuffEffectData
	{
		public virtual void Start(CZoneBattle obj_) { }
		public virtual bool End(CZoneBattle obj_) { return true; }
		public virtual void Clear(CZoneBattle obj_) { }
		public virtual void Update() { }
		public virtual void Destroy() { }

	}
}
