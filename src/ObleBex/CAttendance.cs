namespace ObleBex
{
    /// <summary>
    /// 출석부 보상 정보. One row per attendance type and day.
    /// </summary>
    public class CAttendance
    {
        public CAttendance()
        {
            MemTextData = string.Empty;
        }

        public ATTENDANCE_CHECK_TYPE MemType;

        /// <summary>
        /// 출석 일차 (1부터)
        /// </summary>
        public int MemWork;

        /// <summary>
        /// 보상 아이콘 번호
        /// </summary>
        public int MemIconNumber;

        /// <summary>
        /// 보상 문구, '#' 로 나뉘며 두번째 값이 개수
        /// </summary>
        public string MemTextData;
    }
}
