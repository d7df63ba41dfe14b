public class CAssetbundleUtil
{
}
