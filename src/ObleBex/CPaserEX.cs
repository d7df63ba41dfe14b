using System;

namespace ObleBex
{
    public static class CPaserEX
    {
        /// <summary>
        /// StringParser string을 int로 변환합니다.
        /// </summary>
        /// <param name="parse_">값</param>
        /// <param name="token_">토큰 ( 검색할 접두어 )</param>
        /// <param name="value_">만약 값이 숫자라면 접두어가 제거된 나머지 스트링.</param>
        public static bool StringToInt(string parse_, string token_, ref int value_)
        {
            // The prefix is skipped by length only and never compared with token_. A parse_
            // shorter than token_ throws ArgumentOutOfRangeException.
            string value = parse_.Substring(token_.Length);
            if (value == string.Empty) return false;

            foreach (byte c in value)
            {
                if (c < 48 || 57 < c) return false;
            }

            // Only digits pass, so no sign is accepted. A value above int.MaxValue, e.g.
            // "3000000000", still throws OverflowException. value_ is untouched when false is
            // returned.
            value_ = int.Parse(value.ToString());
            return true;
        }

        /// <summary>
        /// StringParser string을 unsigned int로 변환합니다.
        /// </summary>
        /// <param name="parse_">값</param>
        /// <param name="token_">토큰 ( 검색할 접두어 )</param>
        /// <param name="value_">만약 값이 숫자라면 접두어가 제거된 나머지 스트링.</param>
        public static bool StringToUInt16(string parse_, string token_, ref UInt16 value_)
        {
            string value = parse_.Substring(token_.Length);
            if (value == string.Empty) return false;

            foreach (byte c in value)
            {
                if (c < 48 || 57 < c) return false;
            }

            // Above 65535, e.g. "70000", UInt16.Parse throws OverflowException.
            value_ = UInt16.Parse(value.ToString());
            return true;
        }
    }
}
