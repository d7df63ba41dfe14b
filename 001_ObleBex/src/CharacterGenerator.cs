public partial class CharacterGenerator
{
	protected virtual string CurrentCharacterBase { get { return null; } }
	public virtual bool ConfigReady { get { return false; } }
	public virtual float ReadyToUse { get { return 0; } }
	public virtual UnityEngine.GameObject Generate() { return null; }
	public virtual UnityEngine.GameObject Generate(string name_) { return null; }
	public virtual void AssetBundleDataClear() { }

}
