/*
 * Checks that each native-object holder clears its pointer field when it releases, and that a
 * second Dispose or a later finalizer run after that does not throw. Pointer fields are read and
 * written through IL emitted on each call, and the finalizer is invoked through reflection, so no
 * garbage collection is needed. Every holder goes through two orders: Dispose, Dispose, finalize;
 * then finalize followed by Dispose. LibV5Lite is checked on its own by disposing it twice and
 * inspecting the sptr of each holder it keeps.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using libv5liteWrapper;
using libv5liteWrapper.signals;
using privetia;
using Xunit;

namespace V5Lite.Tests.Wrapper
{
    /// <summary>
    /// Each holder frees its native object through the pointer field it then clears; a release
    /// that finds the field cleared frees nothing.
    /// </summary>
    public unsafe class ReleaseTests
    {
        /// <summary>
        /// Matches only non-public instance members declared on the holder's own type, not ones
        /// inherited from a base type.
        /// </summary>
        private const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Reads or sets a pointer field through IL: Mono's reflection reads these as zero and
        /// refuses to set them.
        /// </summary>
        private static long Held(object holder, string field) => (long)Field(holder, field, false).Invoke(null, new[] { holder, null });

        private static void Hold(object holder, string field, void* p) => Field(holder, field, true).Invoke(null, new[] { holder, (IntPtr)p });

        /// <summary>
        /// Emits a fresh DynamicMethod on each call, taking (object, IntPtr) and skipping
        /// visibility checks so private fields are reachable; the getter widens the field with
        /// conv.i8 so callers always compare a long, and the setter stores its second argument.
        /// </summary>
        private static DynamicMethod Field(object holder, string field, bool set)
        {
            var access = new DynamicMethod(field, set ? typeof(void) : typeof(long), new[] { typeof(object), typeof(IntPtr) }, typeof(ReleaseTests).Module, true);
            ILGenerator il = access.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            if (set)
                il.Emit(OpCodes.Ldarg_1);
            il.Emit(set ? OpCodes.Stfld : OpCodes.Ldfld, holder.GetType().GetField(field, Own));
            if (!set)
                il.Emit(OpCodes.Conv_I8);
            il.Emit(OpCodes.Ret);
            return access;
        }

        /// <summary>Runs what the finalizer runs: ~T where the type has one, else Dispose(false).</summary>
        private static void RunFinalizer(object holder)
        {
            MethodInfo finalizer = holder.GetType().GetMethod("Finalize", Own);
            if (finalizer != null)
                finalizer.Invoke(holder, null);
            else
                holder.GetType().GetMethod("Dispose", Own, null, new[] { typeof(bool) }, null).Invoke(holder, new object[] { false });
        }

        private static AutoDisconnect Connected()
        {
            // Nothing in the managed code connects it; the native side puts the connection in p.
            var connection = new AutoDisconnect();
            // Gives p a nonzero value so the first check in the release test sees a held object.
            Hold(connection, "p", Module1.@new(8));
            return connection;
        }

        [Fact]
        public void EachHolderReleasesItsNativeObjectOnce()
        {
            var holders = new (Func<IDisposable> create, string field)[]
            {
                (() => new V5ClientHandle(), "sptr"),
                (() => new ConferenceEventHandle(), "sptr"),
                (() => new ChatEventHandle(), "sptr"),
                (() => new DeviceEventHandle(), "sptr"),
                (() => new NativeBuffer((std.NativeSessionPointer*)LowMemory.Alloc(8)), "sptr"),
                (() => new NativeCopyHolder((std.NativeBuffer*)LowMemory.Alloc(8)), "sptr"),
                (Connected, "p"),
            };
            foreach (var (create, field) in holders)
            {
                // First order: Dispose clears the field, then a second Dispose and a finalizer run
                // find it cleared and must pass without throwing.
                IDisposable disposed = create();
                Assert.NotEqual(0L, Held(disposed, field));
                disposed.Dispose();
                Assert.Equal(0L, Held(disposed, field));
                disposed.Dispose();
                RunFinalizer(disposed);

                // Second order: the finalizer path alone must clear the field, after which Dispose
                // must still not throw.
                IDisposable finalized = create();
                RunFinalizer(finalized);
                Assert.Equal(0L, Held(finalized, field));
                finalized.Dispose();
            }
        }

        [Fact]
        public void LibV5LiteReleasesItsHoldersOnceAcrossTwoDisposes()
        {
            var lib = new LibV5Lite();
            string[] fields = { "client", "m_v5ConferenceEventSink", "m_v5ChatEventSink", "m_v5DeviceEventSink" };
            lib.Dispose();
            foreach (string field in fields)
                Assert.Equal(0L, Held(typeof(LibV5Lite).GetField(field, Own).GetValue(lib), "sptr"));
            lib.Dispose();
        }
    }
}
