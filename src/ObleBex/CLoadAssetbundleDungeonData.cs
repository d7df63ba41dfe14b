namespace ObleBex
{
    /// <summary>
    /// Loads a dungeon table from the "DungeonData" bundle folder and saves it as
    /// SavePath_ + Name_ + ".bytes". Progress as CLoadAssetbundleUIData.Load.
    /// </summary>
    public class CLoadAssetbundleDungeonData
    {
        private CLoadAssetbundleUIData MemLoader = new CLoadAssetbundleUIData();

        public float Load(string Name_, string SavePath_)
        {
            return MemLoader.Load(Name_, SavePath_, "DungeonData");
        }
    }
}
