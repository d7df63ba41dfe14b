namespace ObleBex
{
    /// <summary>
    /// Loads a game text table from the "GameTextData" bundle folder and saves it as
    /// SavePath_ + Name_ + ".bytes". Progress as CLoadAssetbundleUIData.Load.
    /// </summary>
    public class CLoadAssetbundleGameTextData
    {
        private CLoadAssetbundleUIData MemLoader = new CLoadAssetbundleUIData();

        public float Load(string Name_, string SavePath_)
        {
            return MemLoader.Load(Name_, SavePath_, "GameTextData");
        }
    }
}
