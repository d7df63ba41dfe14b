using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// 도움말 로드 시 확장 데이타
    /// </summary>
    public class CHelpImgeLoadData
    {
        public string MemHelpWinName;
        public string MemHelpText;

        public CHelpImgeLoadData()
        {
            // Both strings start empty rather than null.
            MemHelpWinName = string.Empty;
            MemHelpText = string.Empty;
        }
    }
}
