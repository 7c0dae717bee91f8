/*
 * Decodes NUL-terminated UTF-8 from native memory into a .NET string.
 */
using System.Text;

namespace libv5liteWrapper
{
    /// <summary>
    /// UTF-8の文字列をUnicodeの文字列に変換するクラス
    /// </summary>
    public class Utf8UnicodeConverter
    {
        public Utf8UnicodeConverter()
        {
        }

        /// <summary>
        /// Decodes a NUL-terminated UTF-8 string.
        /// </summary>
        public static unsafe string ToUnicode(sbyte* utf8)
        {
            int length = 0;
            // Counts the bytes before the first zero byte; the bytes 'h', 'i', 0 give length 2 and
            // the string "hi".
            while (utf8[length] != 0)
                length++;
            return new string(utf8, 0, length, Encoding.UTF8);
        }
    }
}
