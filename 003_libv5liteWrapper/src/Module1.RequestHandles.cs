internal partial class Module1
{
    /// <summary>
    /// Passes self on unchanged as a NodeHolder pointer, so the NodeHolder part of a RootHolder is
    /// taken to start at byte 0. A field placed ahead of it in the native layout would make
    /// DestroyNodeHolder read the wrong bytes.
    /// </summary>
    internal static unsafe void DisposeRootHolder(std.RootHolder* self) => DestroyNodeHolder((std.NodeHolder*)self);

    /// <summary>
    /// The teardown is the same as in DisposeRootHolder: a NodeContainer is destroyed purely
    /// through its NodeHolder view at offset 0. Nothing specific to the container runs here.
    /// </summary>
    internal static unsafe void DisposeNodeContainer(std.NodeContainer* self) => DestroyNodeHolder((std.NodeHolder*)self);

    /// <summary>
    /// Tears the object down in two steps over one block of memory. First csi runs on the whole
    /// object, then the clone_base part that lives 40 bytes in is destroyed.
    /// </summary>
    internal static unsafe void DisposeExceptionHm(boost.exception_detail.hm* self)
    {
        // csi receives the full object pointer rather than an offset view, and it runs before the
        // clone_base teardown.
        csi(self);
        // The 40 is a byte offset, added on a byte pointer before the cast: with self at 0x1000,
        // the clone_base pointer is 0x1028. It has to match where clone_base sits inside hm.
        DestroyCloneBase((boost.exception_detail.clone_base*)((byte*)self + 40));
    }

    /// <summary>
    /// This mirrors DisposeExceptionHm, with csk as the first step, and again finds the clone_base
    /// part 40 bytes past self.
    /// </summary>
    internal static unsafe void DisposeExceptionHo(boost.exception_detail.ho* self)
    {
        csk(self);
        DestroyCloneBase((boost.exception_detail.clone_base*)((byte*)self + 40));
    }

    /// <summary>
    /// The same two-step shape, with csm first. The 40-byte offset is written out separately in
    /// each of the three exception methods, so a layout change has to be applied to each one.
    /// </summary>
    internal static unsafe void DisposeExceptionHq(boost.exception_detail.hq* self)
    {
        csm(self);
        DestroyCloneBase((boost.exception_detail.clone_base*)((byte*)self + 40));
    }

    /// <summary>
    /// No offset is added, so the sp_counted_base view of im is taken at byte 0. os, ot and ou
    /// further down are released the same way.
    /// </summary>
    internal static unsafe void ReleaseCountedIm(boost.detail.im* self) => ReleaseCountedBase((boost.detail.sp_counted_base*)self);

    /// <summary>
    /// Delegates to CopyWeakHandle, so self gets its own GCHandle to the same WeakReference that
    /// __weak refers to. The value previously in self's first four bytes is overwritten, not freed,
    /// by this call. Returning self lets the call be chained like an assignment.
    /// </summary>
    internal static unsafe libv5liteWrapper.Interop.NativeValue* AssignWeakHandle(libv5liteWrapper.Interop.NativeValue* self, msclr.NativeCopyTarget* __weak)
    {
        CopyWeakHandle((msclr.NativeCopyTarget*)self, __weak);
        return self;
    }

    /// <summary>
    /// Forwards a native bit source to the managed observer if that observer still exists. The
    /// GCHandle in self holds the WeakReference wrapper strongly but not the observer itself, so
    /// the observer can be collected while the handle is still live.
    /// </summary>
    internal static unsafe void UpdateObserver(libv5liteWrapper.Interop.NativeValue* self, quabero.NativeBitSource* @unmanaged)
    {
        libv5liteWrapper.BitArray32Observer p = null;
        // When TryGetTarget returns false because the observer was collected, the update is
        // dropped silently. No error is raised, and the handle stays allocated for
        // FreeObserverHandle to release.
        if (GetWeakTarget((msclr.NativeCopyTarget*)self).TryGetTarget(out p))
            p.Update(@unmanaged);
    }

    /// <summary>
    /// After this call the slot holds 0, so a later UpdateObserver or a second free on the same
    /// slot throws InvalidOperationException from the IntPtr-to-GCHandle conversion.
    /// </summary>
    internal static unsafe void FreeObserverHandle(libv5liteWrapper.Interop.NativeValue* self) => FreeWeakHandle((msclr.NativeCopyTarget*)self);

    /// <summary>
    /// csx receives self reinterpreted as std.cq at offset 0, with no adjustment.
    /// </summary>
    internal static unsafe void DisposeSlotBase(boost.signals2.slot_base* self) => csx((std.cq*)self);

    /// <summary>
    /// ctc receives self reinterpreted as boost.mp at offset 0, with no adjustment.
    /// </summary>
    internal static unsafe void DisposeBoostMn(boost.mn* self) => ctc((boost.mp*)self);

    /// <summary>
    /// Allocates a normal (strong) GCHandle for the WeakReference object, not for the observer it
    /// points to, and stores the handle's value as a 32-bit int in the first four bytes of self.
    /// Every reader of the slot in this class rebuilds the IntPtr from those same four bytes, so
    /// Alloc, Copy, Free and Get must agree on that width.
    /// </summary>
    internal static unsafe msclr.NativeCopyTarget* AllocWeakHandle(msclr.NativeCopyTarget* self, global::System.WeakReference<libv5liteWrapper.BitArray32Observer> value)
    {
        // GCHandle.Alloc(object) creates a Normal handle, which keeps its target reachable until
        // Free is called. The explicit cast yields the handle's IntPtr form. In a 64-bit process,
        // ToInt32 throws OverflowException if that value does not fit in 32 bits.
        global::System.IntPtr handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// Copies by allocating a second, independent handle to the same target instead of sharing the
    /// source's handle value. Source and copy can therefore be freed separately, and each must be
    /// freed once. Example: the source holds handle A to WeakReference W; afterwards self holds a
    /// new handle B to W, and W stays reachable until both A and B are freed.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe msclr.NativeCopyTarget* CopyWeakHandle(msclr.NativeCopyTarget* self, msclr.NativeCopyTarget* source)
    {
        // Reads only the first four bytes of source and widens them back to an IntPtr. A source
        // slot that was already freed holds 0, and the cast on the next line then throws
        // InvalidOperationException before anything is allocated.
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)source);
        object target = ((global::System.Runtime.InteropServices.GCHandle)handle).Target;
        // A null target in the source carries over, because GCHandle.Alloc accepts null and gives
        // a handle whose Target is null.
        global::System.IntPtr copy = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(int*)self = copy.ToInt32();
        return self;
    }

    /// <summary>
    /// Writing 0 back after Free makes a stale slot fail fast. The IntPtr-to-GCHandle conversion
    /// rejects a zero value with InvalidOperationException, whereas the old number could name a
    /// handle the runtime has since handed out again.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeWeakHandle(msclr.NativeCopyTarget* self)
    {
        // Freeing releases only the handle to the WeakReference wrapper; the observer it refers to
        // is not touched.
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        ((global::System.Runtime.InteropServices.GCHandle)handle).Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Returns the WeakReference behind the handle without checking it. Callers such as
    /// UpdateObserver must still call TryGetTarget before using the observer.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe global::System.WeakReference<libv5liteWrapper.BitArray32Observer> GetWeakTarget(msclr.NativeCopyTarget* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        // The cast throws InvalidCastException if the handle's target is some other type, and it
        // yields null if the handle was allocated for null.
        return (global::System.WeakReference<libv5liteWrapper.BitArray32Observer>)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Destroys the buffer, then uses bit 0 of flags to decide whether its memory is released as
    /// well. Example: flags 1 destroys and frees, flags 0 destroys in place and leaves the memory
    /// with its owner, and flags 3 also frees, because only bit 0 is tested.
    /// </summary>
    internal static unsafe void* DeleteBuffer(std.NativeBuffer* self, uint flags)
    {
        // Destruction has to come first, because DestroyBuffer still reads the object and after
        // delete that memory may no longer be touched.
        DestroyBuffer(self);
        if ((flags & 1u) != 0u)
            delete(self);
        // self is returned even after delete. When bit 0 was set, the returned pointer refers to
        // released memory and is usable only as an address, not for access.
        return self;
    }

    /// <summary>
    /// Runs the same destroy-then-optionally-delete sequence as DeleteBuffer, here through
    /// DestroySessionPointer.
    /// </summary>
    internal static unsafe void* DeleteSessionPointer(std.NativeSessionPointer* self, uint flags)
    {
        DestroySessionPointer(self);
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    /// <summary>
    /// Only the shared_count that starts four bytes into self is destroyed; the 32-bit field at
    /// offset 0 is not touched.
    /// </summary>
    internal static unsafe void ReleaseSharedMv(boost.mv* self) => DestroySharedCount((boost.detail.shared_count*)((byte*)self + 4));

    /// <summary>
    /// ctj gets the boost.na part that starts four bytes into mw. CopyStdMw shows the other half of
    /// the layout, a plain 32-bit value at offset 0 that needs no teardown here.
    /// </summary>
    internal static unsafe void DisposeStdMw(std.mw* self) => ctj((boost.na*)((byte*)self + 4));

    /// <summary>
    /// Uses the same +4 layout as DisposeStdMw; DeleteStdNg repeats this step before its optional
    /// delete.
    /// </summary>
    internal static unsafe void DisposeStdNg(std.ng* self) => ctj((boost.na*)((byte*)self + 4));

    /// <summary>
    /// Copies through the two-argument ctl with a source, while ResetSlotBase calls the
    /// one-argument ctl on self alone. Both return self, so either can be chained like an
    /// assignment result.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe boost.signals2.slot_base* CopySlotBase(boost.signals2.slot_base* self, boost.signals2.slot_base* other)
    {
        ctl((std.cq*)self, (std.cq*)other);
        return self;
    }

    /// <summary>
    /// Releases the shared_count four bytes in, the same way as ReleaseSharedMv and
    /// ReleaseSharedMy.
    /// </summary>
    internal static unsafe void ReleaseSharedNe(boost.ne* self) => DestroySharedCount((boost.detail.shared_count*)((byte*)self + 4));

    internal static unsafe void ReleaseSharedNo(boost.no* self) => DestroySharedCount((boost.detail.shared_count*)((byte*)self + 4));

    /// <summary>
    /// cto receives self reinterpreted as std.nc at offset 0.
    /// </summary>
    internal static unsafe void DisposeStdNw(std.nw* self) => cto((std.nc*)self);

    internal static unsafe void DisposeStdOd(std.od* self) => ctp((std.og*)self);

    /// <summary>
    /// nq and oe both pass their pointer to ctq as std.nr at offset 0, so the two types share one
    /// teardown path.
    /// </summary>
    internal static unsafe void DisposeStdNq(std.nq* self) => ctq((std.nr*)self);

    internal static unsafe void DisposeStdOe(std.oe* self) => ctq((std.nr*)self);

    internal static unsafe boost.signals2.slot_base* ResetSlotBase(boost.signals2.slot_base* self)
    {
        ctl((std.cq*)self);
        return self;
    }

    internal static unsafe void ReleaseSharedMy(boost.my* self) => DestroySharedCount((boost.detail.shared_count*)((byte*)self + 4));

    /// <summary>
    /// Copies the two parts of mw differently: the 32-bit field at offset 0 by plain value, and the
    /// boost.na part at offset 4 through ctv. Example: if other holds 7 at offset 0, self ends up
    /// with 7 there, and then ctv copies from other+4 into self+4.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.mw* CopyStdMw(std.mw* self, std.mw* other)
    {
        *(int*)self = *(int*)other;
        // The offsets are applied on byte pointers before the casts, so self+4 and other+4 are
        // four bytes past each start, not four boost.na elements.
        ctv((boost.na*)((byte*)self + 4), (boost.na*)((byte*)other + 4));
        return self;
    }

    /// <summary>
    /// Copying an observer handle copies its GCHandle: self receives its own new handle to the same
    /// WeakReference. Both slots must later be freed, through FreeObserverHandle or
    /// DeleteObserverHandle.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe libv5liteWrapper.Interop.NativeValue* CopyObserverHandle(libv5liteWrapper.Interop.NativeValue* self, libv5liteWrapper.Interop.NativeValue* other)
    {
        CopyWeakHandle((msclr.NativeCopyTarget*)self, (msclr.NativeCopyTarget*)other);
        return self;
    }

    /// <summary>
    /// Does what DisposeStdNg does, followed by the bit-0 test. The part at offset 4 is torn down
    /// before any delete, so ctj never reads released memory.
    /// </summary>
    internal static unsafe void* DeleteStdNg(std.ng* self, uint flags)
    {
        ctj((boost.na*)((byte*)self + 4));
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    /// <summary>
    /// Releases the shared_count at offset 4 as ReleaseSharedMv does, then frees the object only
    /// when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeleteSharedMv(boost.mv* self, uint flags)
    {
        DestroySharedCount((boost.detail.shared_count*)((byte*)self + 4));
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    internal static unsafe void ReleaseCountedOs(boost.detail.os* self) => ReleaseCountedBase((boost.detail.sp_counted_base*)self);

    internal static unsafe void ReleaseCountedOt(boost.detail.ot* self) => ReleaseCountedBase((boost.detail.sp_counted_base*)self);

    internal static unsafe void ReleaseCountedOu(boost.detail.ou* self) => ReleaseCountedBase((boost.detail.sp_counted_base*)self);

    /// <summary>
    /// Follows the pattern of DeleteBuffer: csy first, then delete only when bit 0 is set. The
    /// boost, variant and foreign pointer Delete methods below differ only in which teardown call
    /// comes first.
    /// </summary>
    internal static unsafe void* DeleteBoostEx(boost.ex* self, uint flags)
    {
        csy(self);
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    internal static unsafe void* DeleteBoostCp(boost.cp* self, uint flags)
    {
        cst(self);
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    /// <summary>
    /// ctw runs on the whole object before the optional delete. With flags 0 the storage stays
    /// allocated after this returns.
    /// </summary>
    internal static unsafe void* DeleteVariantIu(boost.detail.variant.iu* self, uint flags)
    {
        ctw(self);
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    /// <summary>
    /// With flags 0 this is a plain in-place destruction of the foreign shared pointer; with flags
    /// 1 its memory is released as well.
    /// </summary>
    internal static unsafe void* DeleteForeignVoidShared(boost.signals2.detail.foreign_void_shared_ptr* self, uint flags)
    {
        DestroyForeignVoidSharedPtr(self);
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    internal static unsafe void* DeleteVariantIv(boost.detail.variant.iv* self, uint flags)
    {
        ctx(self);
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    internal static unsafe void* DeleteBoostCo(boost.co* self, uint flags)
    {
        csu(self);
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    internal static unsafe void* DeleteVariantIw(boost.detail.variant.iw* self, uint flags)
    {
        cty(self);
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    internal static unsafe void* DeleteBoostCs(boost.cs* self, uint flags)
    {
        csv(self);
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    internal static unsafe void* DeleteVariantIx(boost.detail.variant.ix* self, uint flags)
    {
        ctz(self);
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    /// <summary>
    /// The weak counterpart of DeleteForeignVoidShared goes through DestroyForeignVoidWeakPtr, with
    /// the same bit-0 rule and the same returned address.
    /// </summary>
    internal static unsafe void* DeleteForeignVoidWeak(boost.signals2.detail.foreign_void_weak_ptr* self, uint flags)
    {
        DestroyForeignVoidWeakPtr(self);
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    internal static unsafe void* DeleteVariantIy(boost.detail.variant.iy* self, uint flags)
    {
        cua(self);
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    /// <summary>
    /// FreeWeakHandle reads the handle value out of self, so it has to run before delete releases
    /// that memory. The GCHandle is released whatever flags holds; only the slot's own storage
    /// depends on bit 0.
    /// </summary>
    internal static unsafe void* DeleteObserverHandle(libv5liteWrapper.Interop.NativeValue* self, uint flags)
    {
        FreeWeakHandle((msclr.NativeCopyTarget*)self);
        if ((flags & 1u) != 0u)
            delete(self);
        return self;
    }

    /// <summary>
    /// A minimal Win32 window procedure. Message 2 is WM_DESTROY and ends the thread's message
    /// loop; every other message is left to DefWindowProcW's default handling.
    /// </summary>
    internal static unsafe int WindowProc(HWND__* hWnd, uint message, uint wParam, int lParam)
    {
        // For any message other than WM_DESTROY, the value DefWindowProcW returns is passed back
        // unchanged.
        if (message is not 2u)
            return DefWindowProcW(hWnd, message, wParam, lParam);
        // PostQuitMessage(0) queues WM_QUIT with exit code 0, which makes GetMessage return 0 and
        // so ends a standard message loop on this thread.
        PostQuitMessage(0);
        // Returning 0 tells the system that WM_DESTROY was handled here.
        return 0;
    }

    /// <summary>
    /// Does the same as the NativeValue overload: self receives its own newly allocated handle to
    /// the target of __weak. Its previous four bytes are overwritten without being freed.
    /// </summary>
    internal static unsafe libv5liteWrapper.Interop.NativeValueHandle* AssignWeakHandle(libv5liteWrapper.Interop.NativeValueHandle* self, msclr.NativeCopyTarget* __weak)
    {
        CopyWeakHandle((msclr.NativeCopyTarget*)self, __weak);
        return self;
    }

    /// <summary>
    /// Uses the same logic as the NativeValue overload, so a collected observer again means the
    /// update is skipped without error.
    /// </summary>
    internal static unsafe void UpdateObserver(libv5liteWrapper.Interop.NativeValueHandle* self, quabero.NativeBitSource* @unmanaged)
    {
        libv5liteWrapper.BitArray32Observer p = null;
        if (GetWeakTarget((msclr.NativeCopyTarget*)self).TryGetTarget(out p))
            p.Update(@unmanaged);
    }

    /// <summary>
    /// Frees the handle and clears the slot to 0, so later reads through GetWeakTarget throw
    /// InvalidOperationException.
    /// </summary>
    internal static unsafe void FreeObserverHandle(libv5liteWrapper.Interop.NativeValueHandle* self) => FreeWeakHandle((msclr.NativeCopyTarget*)self);

    /// <summary>
    /// self is not used; only p is released. p has to be memory from Marshal.AllocHGlobal, and a
    /// null p makes FreeHGlobal do nothing.
    /// </summary>
    internal static unsafe void FreeHGlobalBlock(c.HGlobalDeleter* self, void* p) => global::System.Runtime.InteropServices.Marshal.FreeHGlobal((global::System.IntPtr)p);

    /// <summary>
    /// Each wrapper keeps its managed-request GCHandle at byte offset 4, so every Ack and Nack
    /// below reads that slot; the data argument is ignored, and a record Nack passes its reason on.
    /// </summary>
    internal static unsafe void AckStartRecord(libv5liteWrapper.StartRecordRequestWrapper* self, picojson.value* data) => GetStartRecordRequest((msclr.StartRecordHandle*)((byte*)self + 4)).Acknowledge();

    /// <summary>
    /// Unlike the pointing and enquete wrappers, the record requests are answered through
    /// Acknowledge and Reject. If the handle's target is null, GetStartRecordRequest returns null
    /// and these calls throw NullReferenceException.
    /// </summary>
    internal static unsafe void NackStartRecord(libv5liteWrapper.StartRecordRequestWrapper* self, milevex5cli.V5ErrorReason_tag reason) => GetStartRecordRequest((msclr.StartRecordHandle*)((byte*)self + 4)).Reject(reason);

    /// <summary>
    /// The stop-record pair mirrors the start-record pair and reads its request through
    /// GetStopRecordRequest, whose cast throws InvalidCastException if the handle holds another
    /// type.
    /// </summary>
    internal static unsafe void AckStopRecord(libv5liteWrapper.StopRecordRequestWrapper* self, picojson.value* data) => GetStopRecordRequest((msclr.StopRecordHandle*)((byte*)self + 4)).Acknowledge();

    internal static unsafe void NackStopRecord(libv5liteWrapper.StopRecordRequestWrapper* self, milevex5cli.V5ErrorReason_tag reason) => GetStopRecordRequest((msclr.StopRecordHandle*)((byte*)self + 4)).Reject(reason);

    /// <summary>
    /// The cancel-record pair has the same shape, with Acknowledge taking no argument and Reject
    /// receiving the V5ErrorReason_tag value unchanged.
    /// </summary>
    internal static unsafe void AckCancelRecord(libv5liteWrapper.CancelRecordRequestWrapper* self, picojson.value* data) => GetCancelRecordRequest((msclr.CancelRecordHandle*)((byte*)self + 4)).Acknowledge();

    internal static unsafe void NackCancelRecord(libv5liteWrapper.CancelRecordRequestWrapper* self, milevex5cli.V5ErrorReason_tag reason) => GetCancelRecordRequest((msclr.CancelRecordHandle*)((byte*)self + 4)).Reject(reason);

    /// <summary>
    /// Here the Nack signature takes picojson data in place of an error reason, so no reason
    /// reaches the request: InvokeNack is called with no arguments.
    /// </summary>
    internal static unsafe void AckRequestRemotePointing(libv5liteWrapper.RequestRemotePointingWrapper* self, picojson.value* data) => GetRequestRemotePointingObject((msclr.RequestRemotePointingHandle*)((byte*)self + 4)).InvokeAck();

    internal static unsafe void NackRequestRemotePointing(libv5liteWrapper.RequestRemotePointingWrapper* self, picojson.value* data) => GetRequestRemotePointingObject((msclr.RequestRemotePointingHandle*)((byte*)self + 4)).InvokeNack();

    /// <summary>
    /// RemotePointing uses the same argument-free Ack/Nack pair as RequestRemotePointing, through
    /// its own handle type and accessor.
    /// </summary>
    internal static unsafe void AckRemotePointing(libv5liteWrapper.RemotePointingWrapper* self, picojson.value* data) => GetRemotePointingObject((msclr.RemotePointingHandle*)((byte*)self + 4)).InvokeAck();

    internal static unsafe void NackRemotePointing(libv5liteWrapper.RemotePointingWrapper* self, picojson.value* data) => GetRemotePointingObject((msclr.RemotePointingHandle*)((byte*)self + 4)).InvokeNack();

    /// <summary>
    /// The release wrapper completes the three pointing request types, and each one resolves its
    /// object through a separate accessor and handle type.
    /// </summary>
    internal static unsafe void AckReleaseRemotePointing(libv5liteWrapper.ReleaseRemotePointingWrapper* self, picojson.value* data) => GetReleaseRemotePointingObject((msclr.ReleaseRemotePointingHandle*)((byte*)self + 4)).InvokeAck();

    internal static unsafe void NackReleaseRemotePointing(libv5liteWrapper.ReleaseRemotePointingWrapper* self, picojson.value* data) => GetReleaseRemotePointingObject((msclr.ReleaseRemotePointingHandle*)((byte*)self + 4)).InvokeNack();

    /// <summary>
    /// From here on, the enquete wrappers follow the pointing pattern: InvokeAck and InvokeNack are
    /// called without arguments, and the request object comes from a type-specific Get method.
    /// </summary>
    internal static unsafe void AckRequestStartEnquete(libv5liteWrapper.RequestStartEnqueteRequestWrapper* self, picojson.value* data) => GetRequestStartEnqueteRequest((msclr.RequestStartEnqueteHandle*)((byte*)self + 4)).InvokeAck();

    internal static unsafe void NackRequestStartEnquete(libv5liteWrapper.RequestStartEnqueteRequestWrapper* self, picojson.value* data) => GetRequestStartEnqueteRequest((msclr.RequestStartEnqueteHandle*)((byte*)self + 4)).InvokeNack();

    internal static unsafe void AckAnswerEnquete(libv5liteWrapper.AnswerEnqueteRequestWrapper* self, picojson.value* data) => GetAnswerEnqueteRequest((msclr.AnswerEnqueteHandle*)((byte*)self + 4)).InvokeAck();

    internal static unsafe void NackAnswerEnquete(libv5liteWrapper.AnswerEnqueteRequestWrapper* self, picojson.value* data) => GetAnswerEnqueteRequest((msclr.AnswerEnqueteHandle*)((byte*)self + 4)).InvokeNack();

    internal static unsafe void AckPauseEnquete(libv5liteWrapper.PauseEnqueteRequestWrapper* self, picojson.value* data) => GetPauseEnqueteRequest((msclr.PauseEnqueteHandle*)((byte*)self + 4)).InvokeAck();

    internal static unsafe void NackPauseEnquete(libv5liteWrapper.PauseEnqueteRequestWrapper* self, picojson.value* data) => GetPauseEnqueteRequest((msclr.PauseEnqueteHandle*)((byte*)self + 4)).InvokeNack();

    internal static unsafe void AckResumeEnquete(libv5liteWrapper.ResumeEnqueteRequestWrapper* self, picojson.value* data) => GetResumeEnqueteRequest((msclr.ResumeEnqueteHandle*)((byte*)self + 4)).InvokeAck();

    internal static unsafe void NackResumeEnquete(libv5liteWrapper.ResumeEnqueteRequestWrapper* self, picojson.value* data) => GetResumeEnqueteRequest((msclr.ResumeEnqueteHandle*)((byte*)self + 4)).InvokeNack();

    internal static unsafe void AckFinishEnquete(libv5liteWrapper.FinishEnqueteRequestWrapper* self, picojson.value* data) => GetFinishEnqueteRequest((msclr.FinishEnqueteHandle*)((byte*)self + 4)).InvokeAck();

    internal static unsafe void NackFinishEnquete(libv5liteWrapper.FinishEnqueteRequestWrapper* self, picojson.value* data) => GetFinishEnqueteRequest((msclr.FinishEnqueteHandle*)((byte*)self + 4)).InvokeNack();

    internal static unsafe void AckNoticeAnswerEnquete(libv5liteWrapper.NoticeAnswerEnqueteRequestWrapper* self, picojson.value* data) => GetNoticeAnswerEnqueteRequest((msclr.NoticeAnswerEnqueteHandle*)((byte*)self + 4)).InvokeAck();

    internal static unsafe void NackNoticeAnswerEnquete(libv5liteWrapper.NoticeAnswerEnqueteRequestWrapper* self, picojson.value* data) => GetNoticeAnswerEnqueteRequest((msclr.NoticeAnswerEnqueteHandle*)((byte*)self + 4)).InvokeNack();

    /// <summary>
    /// Like the other wrappers, this request type is answered through its InvokeAck and InvokeNack
    /// members.
    /// </summary>
    internal static unsafe void AckNoticeAnswerClose(libv5liteWrapper.NoticeAnswerCloseRequestWrapper* self, picojson.value* data) => GetNoticeAnswerCloseRequest((msclr.NoticeAnswerCloseHandle*)((byte*)self + 4)).InvokeAck();

    /// <summary>
    /// The request comes from a single unchecked cast in GetNoticeAnswerCloseRequest, so a handle
    /// of another type throws InvalidCastException here before InvokeNack runs.
    /// </summary>
    internal static unsafe void NackNoticeAnswerClose(libv5liteWrapper.NoticeAnswerCloseRequestWrapper* self, picojson.value* data) => GetNoticeAnswerCloseRequest((msclr.NoticeAnswerCloseHandle*)((byte*)self + 4)).InvokeNack();

    /// <summary>
    /// Uses the same scheme as AllocWeakHandle, but this handle keeps the StartRecordRequest itself
    /// reachable. The request cannot be collected until FreeStartRecordHandle runs on every slot
    /// that holds a handle to it.
    /// </summary>
    internal static unsafe msclr.StartRecordHandle* AllocStartRecordHandle(msclr.StartRecordHandle* self, libv5liteWrapper.StartRecordRequest value)
    {
        // The handle value is narrowed to 32 bits with ToInt32 and written to the first four
        // bytes; GetStartRecordRequest widens it back with new IntPtr(int).
        global::System.IntPtr handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// Allocates a fresh handle for the copy. After a copy, the request stays alive until both the
    /// original slot and the copy have been freed.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe msclr.StartRecordHandle* CopyStartRecordHandle(msclr.StartRecordHandle* self, msclr.StartRecordHandle* source)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)source);
        object target = ((global::System.Runtime.InteropServices.GCHandle)handle).Target;
        global::System.IntPtr copy = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(int*)self = copy.ToInt32();
        return self;
    }

    /// <summary>
    /// Clears the slot after freeing, so a later GetStartRecordRequest on it throws
    /// InvalidOperationException instead of reading a released handle.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeStartRecordHandle(msclr.StartRecordHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        ((global::System.Runtime.InteropServices.GCHandle)handle).Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Example: if the slot holds 4096, IntPtr 4096 is turned back into a GCHandle and its Target
    /// is cast to StartRecordRequest. A target of another type throws InvalidCastException.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.StartRecordRequest GetStartRecordRequest(msclr.StartRecordHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        return (libv5liteWrapper.StartRecordRequest)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Stop-record handles use the same four-byte slot layout as the start-record ones, with their
    /// own Alloc, Copy, Free and Get methods.
    /// </summary>
    internal static unsafe msclr.StopRecordHandle* AllocStopRecordHandle(msclr.StopRecordHandle* self, libv5liteWrapper.StopRecordRequest value)
    {
        global::System.IntPtr handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// As in CopyStartRecordHandle, self gets an independent handle to the same StopRecordRequest,
    /// so freeing one of the two leaves the other valid.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe msclr.StopRecordHandle* CopyStopRecordHandle(msclr.StopRecordHandle* self, msclr.StopRecordHandle* source)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)source);
        object target = ((global::System.Runtime.InteropServices.GCHandle)handle).Target;
        global::System.IntPtr copy = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(int*)self = copy.ToInt32();
        return self;
    }

    /// <summary>
    /// Freeing a slot that was already cleared to 0 throws InvalidOperationException from the
    /// conversion and frees nothing.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeStopRecordHandle(msclr.StopRecordHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        ((global::System.Runtime.InteropServices.GCHandle)handle).Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Returns null if the handle was allocated for a null request, which the Ack and Nack wrappers
    /// then dereference.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.StopRecordRequest GetStopRecordRequest(msclr.StopRecordHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        return (libv5liteWrapper.StopRecordRequest)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Cancel-record handles repeat the scheme. Each request type has its own handle type, so every
    /// Get casts to the matching request class.
    /// </summary>
    internal static unsafe msclr.CancelRecordHandle* AllocCancelRecordHandle(msclr.CancelRecordHandle* self, libv5liteWrapper.CancelRecordRequest value)
    {
        global::System.IntPtr handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// The copy resolves the source's target before allocating. If the source was freed and cleared
    /// to 0, the conversion throws first and no new handle is created.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe msclr.CancelRecordHandle* CopyCancelRecordHandle(msclr.CancelRecordHandle* self, msclr.CancelRecordHandle* source)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)source);
        object target = ((global::System.Runtime.InteropServices.GCHandle)handle).Target;
        global::System.IntPtr copy = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(int*)self = copy.ToInt32();
        return self;
    }

    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeCancelRecordHandle(msclr.CancelRecordHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        ((global::System.Runtime.InteropServices.GCHandle)handle).Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Uses the same four-byte read and unchecked cast as the other request accessors, so
    /// InvalidCastException signals a handle of the wrong kind.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.CancelRecordRequest GetCancelRecordRequest(msclr.CancelRecordHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        return (libv5liteWrapper.CancelRecordRequest)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// This handle holds a RequestRemotePointingObject, which AckRequestRemotePointing and
    /// NackRequestRemotePointing reach through GetRequestRemotePointingObject.
    /// </summary>
    internal static unsafe msclr.RequestRemotePointingHandle* AllocRequestRemotePointingHandle(msclr.RequestRemotePointingHandle* self, libv5liteWrapper.RequestRemotePointingObject value)
    {
        global::System.IntPtr handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// The copy owns a separate handle, so the RequestRemotePointingObject stays reachable until
    /// both slots are freed.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe msclr.RequestRemotePointingHandle* CopyRequestRemotePointingHandle(msclr.RequestRemotePointingHandle* self, msclr.RequestRemotePointingHandle* source)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)source);
        object target = ((global::System.Runtime.InteropServices.GCHandle)handle).Target;
        global::System.IntPtr copy = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(int*)self = copy.ToInt32();
        return self;
    }

    /// <summary>
    /// Clearing the slot to 0 makes any later Ack or Nack through this slot throw
    /// InvalidOperationException.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeRequestRemotePointingHandle(msclr.RequestRemotePointingHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        ((global::System.Runtime.InteropServices.GCHandle)handle).Free();
        *(int*)self = 0;
    }

    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.RequestRemotePointingObject GetRequestRemotePointingObject(msclr.RequestRemotePointingHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        return (libv5liteWrapper.RequestRemotePointingObject)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Stores a strong handle to a RemotePointingObject in the slot's first four bytes, in the same
    /// layout as the other request handles.
    /// </summary>
    internal static unsafe msclr.RemotePointingHandle* AllocRemotePointingHandle(msclr.RemotePointingHandle* self, libv5liteWrapper.RemotePointingObject value)
    {
        global::System.IntPtr handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// A second handle to the same RemotePointingObject is allocated, so the two slots must each be
    /// freed.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe msclr.RemotePointingHandle* CopyRemotePointingHandle(msclr.RemotePointingHandle* self, msclr.RemotePointingHandle* source)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)source);
        object target = ((global::System.Runtime.InteropServices.GCHandle)handle).Target;
        global::System.IntPtr copy = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(int*)self = copy.ToInt32();
        return self;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical]
    internal static unsafe void FreeRemotePointingHandle(msclr.RemotePointingHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        ((global::System.Runtime.InteropServices.GCHandle)handle).Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Returns the object behind the slot for AckRemotePointing and NackRemotePointing; the object
    /// is null only if a null value was passed to AllocRemotePointingHandle.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.RemotePointingObject GetRemotePointingObject(msclr.RemotePointingHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        return (libv5liteWrapper.RemotePointingObject)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Keeps the ReleaseRemotePointingObject reachable until FreeReleaseRemotePointingHandle
    /// releases this handle and any copies have been freed as well.
    /// </summary>
    internal static unsafe msclr.ReleaseRemotePointingHandle* AllocReleaseRemotePointingHandle(msclr.ReleaseRemotePointingHandle* self, libv5liteWrapper.ReleaseRemotePointingObject value)
    {
        global::System.IntPtr handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// Gives self its own handle to the source's target; the old value in self is overwritten, not
    /// freed.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe msclr.ReleaseRemotePointingHandle* CopyReleaseRemotePointingHandle(msclr.ReleaseRemotePointingHandle* self, msclr.ReleaseRemotePointingHandle* source)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)source);
        object target = ((global::System.Runtime.InteropServices.GCHandle)handle).Target;
        global::System.IntPtr copy = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(int*)self = copy.ToInt32();
        return self;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical]
    internal static unsafe void FreeReleaseRemotePointingHandle(msclr.ReleaseRemotePointingHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        ((global::System.Runtime.InteropServices.GCHandle)handle).Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Uses the same read-and-cast as the other pointing accessors; the cast throws
    /// InvalidCastException if the slot was filled for another request type.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.ReleaseRemotePointingObject GetReleaseRemotePointingObject(msclr.ReleaseRemotePointingHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        return (libv5liteWrapper.ReleaseRemotePointingObject)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Enquete handles follow the same Alloc, Copy, Free and Get scheme, each holding its request
    /// object strongly until freed.
    /// </summary>
    internal static unsafe msclr.RequestStartEnqueteHandle* AllocRequestStartEnqueteHandle(msclr.RequestStartEnqueteHandle* self, libv5liteWrapper.RequestStartEnqueteRequest value)
    {
        global::System.IntPtr handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// Each copy is a new handle to the same RequestStartEnqueteRequest, so copies and originals
    /// are released independently.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe msclr.RequestStartEnqueteHandle* CopyRequestStartEnqueteHandle(msclr.RequestStartEnqueteHandle* self, msclr.RequestStartEnqueteHandle* source)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)source);
        object target = ((global::System.Runtime.InteropServices.GCHandle)handle).Target;
        global::System.IntPtr copy = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(int*)self = copy.ToInt32();
        return self;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical]
    internal static unsafe void FreeRequestStartEnqueteHandle(msclr.RequestStartEnqueteHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        ((global::System.Runtime.InteropServices.GCHandle)handle).Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Resolves the request answered by AckRequestStartEnquete and NackRequestStartEnquete.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.RequestStartEnqueteRequest GetRequestStartEnqueteRequest(msclr.RequestStartEnqueteHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        return (libv5liteWrapper.RequestStartEnqueteRequest)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Stores a strong handle to the AnswerEnqueteRequest as a 32-bit value in the slot's first
    /// four bytes.
    /// </summary>
    internal static unsafe msclr.AnswerEnqueteHandle* AllocAnswerEnqueteHandle(msclr.AnswerEnqueteHandle* self, libv5liteWrapper.AnswerEnqueteRequest value)
    {
        global::System.IntPtr handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// The copy keeps the same AnswerEnqueteRequest alive independently of the source slot.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe msclr.AnswerEnqueteHandle* CopyAnswerEnqueteHandle(msclr.AnswerEnqueteHandle* self, msclr.AnswerEnqueteHandle* source)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)source);
        object target = ((global::System.Runtime.InteropServices.GCHandle)handle).Target;
        global::System.IntPtr copy = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(int*)self = copy.ToInt32();
        return self;
    }

    /// <summary>
    /// After this call the slot reads 0, which the Get method rejects with
    /// InvalidOperationException.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeAnswerEnqueteHandle(msclr.AnswerEnqueteHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        ((global::System.Runtime.InteropServices.GCHandle)handle).Free();
        *(int*)self = 0;
    }

    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.AnswerEnqueteRequest GetAnswerEnqueteRequest(msclr.AnswerEnqueteHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        return (libv5liteWrapper.AnswerEnqueteRequest)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Holds the PauseEnqueteRequest strongly until the matching Free method runs on this slot and
    /// on every copy.
    /// </summary>
    internal static unsafe msclr.PauseEnqueteHandle* AllocPauseEnqueteHandle(msclr.PauseEnqueteHandle* self, libv5liteWrapper.PauseEnqueteRequest value)
    {
        global::System.IntPtr handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// The copy reads the source target first, so a freed source makes the copy throw rather than
    /// allocate.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe msclr.PauseEnqueteHandle* CopyPauseEnqueteHandle(msclr.PauseEnqueteHandle* self, msclr.PauseEnqueteHandle* source)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)source);
        object target = ((global::System.Runtime.InteropServices.GCHandle)handle).Target;
        global::System.IntPtr copy = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(int*)self = copy.ToInt32();
        return self;
    }

    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreePauseEnqueteHandle(msclr.PauseEnqueteHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        ((global::System.Runtime.InteropServices.GCHandle)handle).Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Returns the request that AckPauseEnquete and NackPauseEnquete answer.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.PauseEnqueteRequest GetPauseEnqueteRequest(msclr.PauseEnqueteHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        return (libv5liteWrapper.PauseEnqueteRequest)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Resume requests use the same handle layout and lifetime rules as the pause requests.
    /// </summary>
    internal static unsafe msclr.ResumeEnqueteHandle* AllocResumeEnqueteHandle(msclr.ResumeEnqueteHandle* self, libv5liteWrapper.ResumeEnqueteRequest value)
    {
        global::System.IntPtr handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// Allocates a separate handle, so the ResumeEnqueteRequest survives until every slot pointing
    /// at it is freed.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe msclr.ResumeEnqueteHandle* CopyResumeEnqueteHandle(msclr.ResumeEnqueteHandle* self, msclr.ResumeEnqueteHandle* source)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)source);
        object target = ((global::System.Runtime.InteropServices.GCHandle)handle).Target;
        global::System.IntPtr copy = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(int*)self = copy.ToInt32();
        return self;
    }

    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeResumeEnqueteHandle(msclr.ResumeEnqueteHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        ((global::System.Runtime.InteropServices.GCHandle)handle).Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Returns null only for a handle allocated with a null request.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.ResumeEnqueteRequest GetResumeEnqueteRequest(msclr.ResumeEnqueteHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        return (libv5liteWrapper.ResumeEnqueteRequest)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Holds the FinishEnqueteRequest strongly from this call until its handle is freed.
    /// </summary>
    internal static unsafe msclr.FinishEnqueteHandle* AllocFinishEnqueteHandle(msclr.FinishEnqueteHandle* self, libv5liteWrapper.FinishEnqueteRequest value)
    {
        global::System.IntPtr handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// The copy gives self an independent handle; freeing the source afterwards leaves self valid.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe msclr.FinishEnqueteHandle* CopyFinishEnqueteHandle(msclr.FinishEnqueteHandle* self, msclr.FinishEnqueteHandle* source)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)source);
        object target = ((global::System.Runtime.InteropServices.GCHandle)handle).Target;
        global::System.IntPtr copy = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(target);
        *(int*)self = copy.ToInt32();
        return self;
    }

    /// <summary>
    /// Zeroing the slot after Free makes a repeated free throw instead of releasing a handle number
    /// a second time.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeFinishEnqueteHandle(msclr.FinishEnqueteHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        ((global::System.Runtime.InteropServices.GCHandle)handle).Free();
        *(int*)self = 0;
    }

    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.FinishEnqueteRequest GetFinishEnqueteRequest(msclr.FinishEnqueteHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        return (libv5liteWrapper.FinishEnqueteRequest)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Stores the NoticeAnswerEnqueteRequest handle in the same four-byte layout;
    /// AckNoticeAnswerEnquete and NackNoticeAnswerEnquete read it back through
    /// GetNoticeAnswerEnqueteRequest.
    /// </summary>
    internal static unsafe msclr.NoticeAnswerEnqueteHandle* AllocNoticeAnswerEnqueteHandle(msclr.NoticeAnswerEnqueteHandle* self, libv5liteWrapper.NoticeAnswerEnqueteRequest value)
    {
        global::System.IntPtr handle = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// The cast has no type check, so a slot filled for another request type throws
    /// InvalidCastException.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.NoticeAnswerEnqueteRequest GetNoticeAnswerEnqueteRequest(msclr.NoticeAnswerEnqueteHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        return (libv5liteWrapper.NoticeAnswerEnqueteRequest)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Resolves the request behind a NoticeAnswerCloseHandle with the same four-byte read and
    /// unchecked cast.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.NoticeAnswerCloseRequest GetNoticeAnswerCloseRequest(msclr.NoticeAnswerCloseHandle* self)
    {
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        return (libv5liteWrapper.NoticeAnswerCloseRequest)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Reads the CliObjectBuilder whose GCHandle the conference sink keeps at byte offset 8.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe libv5liteWrapper.CliObjectBuilder GetObjectBuilder(msclr.ObjectBuilderHandle* self)
    {
        // The offset into the owning object is applied by the caller; this method reads only the
        // first four bytes of the slot it is given.
        global::System.IntPtr handle = new global::System.IntPtr(*(int*)self);
        // Yields null for a null target and throws InvalidCastException if the handle holds
        // something other than a CliObjectBuilder.
        return (libv5liteWrapper.CliObjectBuilder)((global::System.Runtime.InteropServices.GCHandle)handle).Target;
    }
}
