using System;
using System.Runtime.InteropServices;
using System.Text;

namespace V5Lite.Tests.Wrapper
{
    /// <summary>
    /// Native memory below 4 GiB, laid out as the 32-bit native side lays it out: pointers are
    /// 4-byte ints, a std::string is a 24-byte block (text inline while the capacity at offset 20 is
    /// below 16, else a pointer at offset 0; the length at 16), a std::vector is {begin, end, capacity}.
    /// </summary>
    internal static unsafe class LowMemory
    {
        private const int Size = 16 << 20;
        private static byte* s_next;
        private static byte* s_end;

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

        /// <summary>Zeroed, 8-byte aligned memory that a 4-byte pointer can reach.</summary>
        public static byte* Alloc(int size)
        {
            lock (typeof(LowMemory))
            {
                if (s_next == null || s_next + size > s_end)
                {
                    // PROT_READ|PROT_WRITE, MAP_PRIVATE|MAP_ANONYMOUS|MAP_32BIT, with a low hint
                    IntPtr block = mmap(new IntPtr(0x20000000), new UIntPtr(Size), 3, 0x62, -1, IntPtr.Zero);
                    if (block == new IntPtr(-1) || (ulong)block.ToInt64() + Size > uint.MaxValue)
                        throw new InvalidOperationException("no memory below 4 GiB");
                    s_next = (byte*)block;
                    s_end = s_next + Size;
                }
                byte* result = s_next;
                s_next += (size + 7) & ~7;
                return result;
            }
        }

        /// <summary>The 4-byte form of a pointer.</summary>
        public static int Ptr(void* p)
        {
            return checked((int)(long)p);
        }

        public static void PutPtr(void* at, void* p)
        {
            *(int*)at = Ptr(p);
        }

        /// <summary>NUL-terminated UTF-8 text.</summary>
        public static sbyte* Utf8(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            byte* p = Alloc(bytes.Length + 1);
            Marshal.Copy(bytes, 0, (IntPtr)p, bytes.Length);
            return (sbyte*)p;
        }

        /// <summary>Writes a std::string into the 24-byte block at <paramref name="at"/>.</summary>
        public static void PutStdString(void* at, string text)
        {
            byte* block = (byte*)at;
            int length = Encoding.UTF8.GetByteCount(text);
            if (length < 16)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                Marshal.Copy(bytes, 0, (IntPtr)block, bytes.Length);
                block[length] = 0;
                *(int*)(block + 20) = 15;
            }
            else
            {
                PutPtr(block, Utf8(text));
                *(int*)(block + 20) = length;
            }
            *(int*)(block + 16) = length;
        }

        public static byte* StdString(string text)
        {
            byte* block = Alloc(24);
            PutStdString(block, text);
            return block;
        }

        /// <summary>Writes a std::vector of <paramref name="count"/> zeroed elements at <paramref name="at"/>; returns the first element.</summary>
        public static byte* PutVector(void* at, int elementSize, int count)
        {
            byte* first = Alloc(Math.Max(1, elementSize * count));
            PutPtr(at, first);
            PutPtr((byte*)at + 4, first + elementSize * count);
            PutPtr((byte*)at + 8, first + elementSize * count);
            return first;
        }
    }
}
