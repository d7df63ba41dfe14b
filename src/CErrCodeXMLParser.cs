using ObleBex;

/// <summary>
/// The error-code list is a section of OtherData.bytes, read by COtherXMLParser, which also
/// answers the lookups (GetErrCodeExplain). Loading it means loading that file.
/// </summary>
public class CErrCodeXMLParser
{
    private static CErrCodeXMLParser Instance;

    public static CErrCodeXMLParser GetInstance
    {
        get
        {
            if (null == Instance)
            {
                Instance = new CErrCodeXMLParser();
            }
            return Instance;
        }
    }

    /// <summary>
    /// Progress from 0 to 1, as COtherXMLParser.Load.
    /// </summary>
    public float Load()
    {
        if (COtherXMLParser.GetInstance.isLoad)
        {
            return 1.0f;
        }
        return COtherXMLParser.GetInstance.Load();
    }
}
