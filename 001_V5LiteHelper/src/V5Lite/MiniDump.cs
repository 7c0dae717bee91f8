/*
 * Writes a minidump of the current process into a file handle supplied by the caller, using the
 * native dbghelp MiniDumpWriteDump function. Write collects the process handle, the process id and
 * the calling thread's OS id. It optionally attaches the exception pointers of the exception now
 * being handled. It then calls one of two P/Invoke overloads: the one taking the struct by
 * reference when there is an exception record, otherwise the one taking a null pointer. Option
 * flags are cast straight to the native dump-type bitmask.
 */
namespace V5Lite
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    public static class MiniDump
    {
        /// <summary>
        /// Two declarations bind the same entry point because a ref struct parameter cannot carry a
        /// null pointer; the IntPtr overload passes IntPtr.Zero when there is no exception record.
        /// </summary>
        [DllImport("dbghelp.dll", EntryPoint = "MiniDumpWriteDump", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, SafeHandle hFile, uint dumpType, ref MiniDumpExceptionInformation expParam, IntPtr userStreamParam, IntPtr callbackParam);
        [DllImport("dbghelp.dll", EntryPoint = "MiniDumpWriteDump", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, SafeHandle hFile, uint dumpType, IntPtr expParam, IntPtr userStreamParam, IntPtr callbackParam);
        /// <summary>
        /// Returns the OS thread id rather than the managed thread id, because the native exception
        /// information expects the OS id.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling=true)]
        private static extern uint GetCurrentThreadId();

        /// <summary>
        /// Returns the native success flag; because SetLastError is set, the failure code can be
        /// read with Marshal.GetLastWin32Error right after a false result.
        /// </summary>
        public static bool Write(SafeHandle fileHandle, Option options, ExceptionInfo exceptionInfo)
        {
            Process currentProcess = Process.GetCurrentProcess();
            IntPtr handle = currentProcess.Handle;
            uint id = (uint) currentProcess.Id;
            MiniDumpExceptionInformation expParam = new MiniDumpExceptionInformation();
            expParam.ThreadId = GetCurrentThreadId();
            expParam.ClientPointers = false;
            expParam.ExceptionPointers = IntPtr.Zero;
            // Marshal.GetExceptionPointers yields zero when no exception is being handled on this
            // thread, so asking for Present outside a catch or filter falls through to the
            // no-exception call below.
            if (exceptionInfo == ExceptionInfo.Present)
            {
                expParam.ExceptionPointers = Marshal.GetExceptionPointers();
            }
            if (expParam.ExceptionPointers == IntPtr.Zero)
            {
                return MiniDumpWriteDump(handle, id, fileHandle, (uint) options, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            }
            return MiniDumpWriteDump(handle, id, fileHandle, (uint) options, ref expParam, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Shorthand that never attaches an exception record.
        /// </summary>
        public static bool Write(SafeHandle fileHandle, Option dumpType)
        {
            return Write(fileHandle, dumpType, ExceptionInfo.None);
        }

        public enum ExceptionInfo
        {
            None,
            Present
        }

        /// <summary>
        /// Pack=4 and the field order match the native structure, and ClientPointers marshals as a
        /// 4-byte BOOL. False means the pointers refer to this process's own memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct MiniDumpExceptionInformation
        {
            public uint ThreadId;
            public IntPtr ExceptionPointers;
            [MarshalAs(UnmanagedType.Bool)]
            public bool ClientPointers;
        }

        /// <summary>
        /// Values are native dump-type bits combined with bitwise OR; for example WithDataSegs |
        /// WithHandleData is 1 + 4 = 5. ValidTypeFlags sets all eighteen bits from 0x1 to 0x20000.
        /// </summary>
        [Flags]
        public enum Option : uint
        {
            Normal = 0,
            WithDataSegs = 1,
            WithFullMemory = 2,
            WithHandleData = 4,
            FilterMemory = 8,
            ScanMemory = 0x10,
            WithUnloadedModules = 0x20,
            WithIndirectlyReferencedMemory = 0x40,
            FilterModulePaths = 0x80,
            WithProcessThreadData = 0x100,
            WithPrivateReadWriteMemory = 0x200,
            WithoutOptionalData = 0x400,
            WithFullMemoryInfo = 0x800,
            WithThreadInfo = 0x1000,
            WithCodeSegs = 0x2000,
            WithoutAuxiliaryState = 0x4000,
            WithFullAuxiliaryState = 0x8000,
            WithPrivateWriteCopyMemory = 0x10000,
            IgnoreInaccessibleMemory = 0x20000,
            ValidTypeFlags = 0x3ffff
        }
    }
}
