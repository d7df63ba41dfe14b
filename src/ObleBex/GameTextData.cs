namespace ObleBex
{
    /// <summary>
    /// 게임 텍스트 한 줄. The field is named korean but holds the text of its language block.
    /// </summary>
    public class GameTextData
    {
        public GameTextData()
        {
            korean = string.Empty;
        }

        public string korean;
    }
}
