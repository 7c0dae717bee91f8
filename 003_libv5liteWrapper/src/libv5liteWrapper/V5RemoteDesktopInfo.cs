/*
 * Copies a shared-desktop URI and a drawing size out of native memory into managed fields in a
 * single constructor call.
 */
using System;
using System.Runtime.CompilerServices;

namespace libv5liteWrapper
{
    /// <summary>
    /// 会議室共有の情報クラス
    /// </summary>
    public class V5RemoteDesktopInfo
    {
        /// <summary>
        /// URI
        /// </summary>
        public String Uri;
        /// <summary>
        /// 描画サイズ
        /// </summary>
        public Dimension Size;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="uri">URI</param>
        /// <param name="info">描画サイズ</param>
        public unsafe V5RemoteDesktopInfo(std.NativeString* uri, V5Size_tag* info)
        {
            sbyte* pTemp;

            // A field at offset 20 of 16 or more means the text sits behind the pointer in the
            // first four bytes; otherwise it is stored inline.
            if (16u <= (uint)(*(int*)((IntPtr)uri + 20)))
            {
                pTemp = (sbyte*)(IntPtr)(*(int*)uri);
            }
            else
            {
                pTemp = (sbyte*)uri;
            }

            Uri = Utf8UnicodeConverter.ToUnicode(pTemp);

            // Width and height are the two 32-bit ints at offsets 0 and 4 of the size record.
            Size.width = *(int*)info;
            Size.height = *(int*)((IntPtr)info + 4);
        }
    }
}
