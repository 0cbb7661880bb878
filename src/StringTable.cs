/*
 * Returns fixed strings by numeric id. They include the date and timestamp formats, the log folder
 * and file-name parts, and the entry labels that the tests expect in the log file. The ids are
 * sparse, and any other id yields null.
 */
namespace OCR340Library
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 字符串表
    /// </summary>
    internal class StringTable
    {
        /// <summary>
        /// 按编号取字符串
        /// </summary>
        /// <param name="id">字符串编号</param>
        /// <returns>编号对应的字符串</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(int id)
        {
            switch (id)
            {
                case 0:
                    return "yyyyMMdd";
                case 20:
                    return "_log";
                case 32:
                    return "Log";
                case 42:
                    return ".txt";
                case 54:
                    return "yyyy-MM-dd HH:mm:ss.fff";
                case 106:
                    return " : ";
                case 116:
                    return "Exception: ";
                case 142:
                    return "StackTrace:";
                case 164:
                    // The trailing NUL is part of the returned string, so this string has length
                    // four.
                    return "eng\0";
                case 208:
                    return "quiet\0";
                default:
                    return null;
            }
        }
    }
}
