namespace ELNOVO.util
{
    public class Utils
    {
        /// <summary>
        /// Five digits, zero-padded: 1 gives "00001".
        /// </summary>
        public static string formatNumber5(int _number)
        {
            return _number.ToString("D5");
        }
    }
}
