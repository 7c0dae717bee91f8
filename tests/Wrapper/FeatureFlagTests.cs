/*
 * Checks BitArray32Observer, which turns a native bit source into a managed bit set.
 * UpdateObserver takes the observer's m_listener slot and a bit source, replaces Target and raises
 * OnChange. The tests cover bit order, a short count, a count past 32, and an update that arrives
 * after the observer was collected.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using libv5liteWrapper;
using Xunit;

namespace V5Lite.Tests.Wrapper
{
    // The native bit source: {begin, end, capacity} of 32-bit words, the bit count at offset 12.
    public unsafe class FeatureFlagTests
    {
        private static quabero.NativeBitSource* Bits(uint count, params uint[] words)
        {
            // 16 bytes: the 12-byte vector of words, then the count.
            byte* source = LowMemory.Alloc(16);
            uint* first = (uint*)LowMemory.PutVector(source, 4, words.Length);
            for (int i = 0; i < words.Length; i++)
                first[i] = words[i];
            *(uint*)(source + 12) = count;
            return (quabero.NativeBitSource*)source;
        }

        /// <summary>
        /// The observer gets an 8-byte native buffer; its m_listener is the slot that updates are
        /// sent to.
        /// </summary>
        private static BitArray32Observer Observer() => new BitArray32Observer((std.NativeBuffer*)LowMemory.Alloc(8));

        [Fact]
        public void UpdateSetsTargetBitsAndRaisesOnChange()
        {
            var observer = Observer();
            BitArray32Observer changed = null;
            observer.OnChange += bits => changed = bits;

            // 0x80000005 sets bits 0, 2 and 31, so bit 0 is the lowest bit of the first word.
            Module1.UpdateObserver(observer.m_listener, Bits(32, 0x80000005u));

            Assert.Same(observer, changed);
            Assert.True(observer.Target.Get(0));
            Assert.False(observer.Target.Get(1));
            Assert.True(observer.Target.Get(2));
            Assert.True(observer.Target.Get(31));
        }

        [Fact]
        public void UpdateReplacesAllBitsAndKeepsTargetWhenCountTooLarge()
        {
            var observer = Observer();
            Module1.UpdateObserver(observer.m_listener, Bits(32, 0x80000000u));

            // Bits past the native count stay false, and earlier bits are not kept.
            Module1.UpdateObserver(observer.m_listener, Bits(3, 0xFFFFFFFFu));
            Assert.Equal(new[] { true, true, true, false }, new[] { observer.Target.Get(0), observer.Target.Get(1), observer.Target.Get(2), observer.Target.Get(3) });
            Assert.False(observer.Target.Get(31));

            // A count above 32 fails before the new set is published.
            var before = observer.Target;
            // Two words are given with a count of 33, and after the throw Target is still the same
            // object as before.
            Assert.Throws<ArgumentOutOfRangeException>(() => Module1.UpdateObserver(observer.m_listener, Bits(33, 0u, 1u)));
            Assert.Same(before, observer.Target);
        }

        /// <summary>
        /// NoInlining keeps the observer local to this frame, so it is unreachable once the method
        /// returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IntPtr AbandonedObserverSlot(int[] changes)
        {
            var observer = Observer();
            observer.OnChange += bits => changes[0]++;
            return (IntPtr)observer.m_listener;
        }

        [Fact]
        public void UpdateAfterObserverIsCollectedIsDropped()
        {
            int[] changes = { 0 };
            IntPtr slot = IntPtr.Zero;
            // A thread of its own, so no stack slot keeps the observer alive.
            var thread = new Thread(() => slot = AbandonedObserverSlot(changes));
            thread.Start();
            thread.Join();
            // Collect, wait for finalizers, then collect again, so that objects released by
            // finalizers are reclaimed before the update.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            // The saved slot is used after its observer was collected, and the OnChange handler
            // must not run.
            Module1.UpdateObserver((libv5liteWrapper.Interop.NativeValue*)slot, Bits(32, 1u));

            Assert.Equal(0, changes[0]);
        }
    }
}
