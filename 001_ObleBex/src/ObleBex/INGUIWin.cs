namespace ObleBex
{
	public class INGUIWin
	{
		public virtual bool BeforeLoading() { return true; }
		public virtual bool SetChangeLanguage() { return true; }
		public virtual void Init() { }
		public virtual void Open() { }
		public virtual void Close() { }
		public virtual void Update() { }
		public virtual void Destroy() { }

	}
}
