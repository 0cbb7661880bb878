/*
 * Filters a string down to its digits and decimal points by trimming it, then scanning it one
 * character at a time and appending only the characters that match the switch cases.
 */
namespace CommonHelper.SingleClass
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 字符处理类
    /// </summary>
    public class CharDeal
    {
        /// <summary>
        /// 只保留数字
        /// </summary>
        /// <param name="text">When process onlyNumber.[在处理只数字时]</param>
        /// <returns>Token. [只剩数字]</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string OnlyNumber(string text)
        {
            string result = string.Empty;
            char ch;
            // A null text throws here, and an empty text returns an empty string; for example "
            // a1.2b3 " gives "1.23", and repeated dots such as "1..2" are all kept.
            text = text.Trim();
            for (int i = 0; i < text.Length; i++)
            {
                ch = text[i];

                // Characters with no matching case are skipped, so signs, commas and letters are
                // dropped.
                switch (ch)
                {
                    case '.':
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        result = result + ch;
                        break;
                }
            }

            return result;
        }
    }
}
