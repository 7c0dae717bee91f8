using System.Collections.Generic;
using System.Runtime.InteropServices;
using libv5liteWrapper;
using Xunit;

namespace V5Lite.Tests.Wrapper
{
    public unsafe class RemotePointerTests
    {
        /// <summary>
        /// Builds a pointer the way the native side does and returns the object it registered in
        /// the native pointer's 4-byte slot.
        /// </summary>
        private static V5RemotePointer Registered(string displayName)
        {
            byte* slot = LowMemory.Alloc(4);
            var created = new V5RemotePointer((std.NativePointerHandle*)slot, (std.NativeString*)LowMemory.StdString(displayName));
            var registered = (V5RemotePointer)GCHandle.FromIntPtr(new System.IntPtr(*(int*)slot)).Target;
            Assert.Same(created, registered);
            return registered;
        }

        [Fact]
        public void DisplayNameIsReadFromTheInlineOrTheHeapBlock()
        {
            // Capacity 15 keeps the text inline; 16 or more puts a pointer at offset 0.
            Assert.Equal("fifteen bytes!!", Registered("fifteen bytes!!").DisplayName);
            Assert.Equal("sixteen bytes!!!", Registered("sixteen bytes!!!").DisplayName);
            Assert.Equal("発表者のポインター", Registered("発表者のポインター").DisplayName);
        }

        [Fact]
        public void MoveShowAndDeleteReachHandlersWithTheValuesPassed()
        {
            V5RemotePointer pointer = Registered("presenter");
            var log = new List<string>();
            pointer.OnPointMove += (s, x, y) => log.Add($"{s.DisplayName} move {x},{y}");
            pointer.OnPointShow += (s, shown) => log.Add($"{s.DisplayName} show {shown}");
            pointer.OnPointDelete += s => log.Add($"{s.DisplayName} delete");

            pointer.dispachOnPointMove(640, -12);
            pointer.dispachOnPointShow(true);
            pointer.dispachOnPointShow(false);
            pointer.dispachOnPointDelete();

            Assert.Equal(new[] { "presenter move 640,-12", "presenter show True", "presenter show False", "presenter delete" }, log);

            // With no subscriber the events are dropped.
            V5RemotePointer bare = Registered("bare");
            bare.dispachOnPointMove(1, 2);
            bare.dispachOnPointShow(true);
            bare.dispachOnPointDelete();
        }
    }
}
