/*
 * Wraps four native holder objects, a client, a conference sink, a chat sink and a device sink, in
 * managed IDisposable classes with the same lifecycle. Each constructor calls Module1.@new and, if
 * that returns non-null, builds the holder in place with the matching Construct routine, storing
 * the result in sptr. Release tears the holder down with the matching Destroy routine, frees it
 * with Module1.delete and nulls sptr, whether it runs from Dispose or from the finalizer. Between
 * construction and release the other methods forward sptr to Module1 to store, fetch or reset what
 * the holder refers to.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace privetia
{
   public class V5ClientHandle : IDisposable
   {
      /// <summary>
      /// Owned holder pointer; it is null after a failed allocation or once released.
      /// </summary>
      unsafe private std.NativeV5Client* sptr;
      unsafe public V5ClientHandle ( void* reserved )
      {
         // Allocation and construction are separate steps, so a null block skips construction and
         // leaves sptr null instead of constructing into nothing.
         std.NativeV5Client* holder = (std.NativeV5Client*) Module1.@new ( 8u );
         if ( holder != null )
         {
            sptr = Module1.ConstructClientHolder ( holder );
         }
         else
         {
            sptr = null;
         }
      }
      unsafe public V5ClientHandle () : this ( null )
      {
      }
      /// <summary>
      /// Dispose() suppresses this finalizer; otherwise the GC calls it and teardown takes the
      /// Dispose(false) path.
      /// </summary>
      ~V5ClientHandle ()
      {
         Dispose ( false );
      }
      unsafe private void ReleaseOnDispose ()
      {
         // Destroy runs before delete, reversing the allocate-then-construct order; nulling sptr
         // afterwards makes a second release find null and skip both calls.
         std.NativeV5Client* sp = sptr;
         if ( sp != null )
         {
            Module1.DestroyClientHolder ( sp );
            Module1.delete ( sp );
         }
         sptr = null;
      }
      unsafe private void ReleaseOnFinalize ()
      {
         // Performs the same steps as ReleaseOnDispose; the finalizer path reaches here through
         // Dispose(false).
         std.NativeV5Client* sp = sptr;
         if ( sp != null )
         {
            Module1.DestroyClientHolder ( sp );
            Module1.delete ( sp );
         }
         sptr = null;
      }
      /// <summary>
      /// Hands the current holder and the new pointer to Module1.AssignClientHolder and returns
      /// this, so calls can be chained.
      /// </summary>
      unsafe public V5ClientHandle op_Assign ( std.NativeV5Client* sp )
      {
         Module1.AssignClientHolder ( sptr, sp );
         return this;
      }
      unsafe public void reset ()
      {
         Module1.ResetClientHolder ( sptr );
      }
      /// <summary>
      /// Yields the client pointer that Module1.GetClient reads out of the holder.
      /// </summary>
      unsafe public quabero.V5Client* op_MemberSelection ()
      {
         return Module1.GetClient ( sptr );
      }
      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose ( [MarshalAs ( UnmanagedType.U1 )] bool disposing )
      {
         if ( disposing )
         {
            ReleaseOnDispose ();
         }
         else
         {
            ReleaseOnFinalize ();
         }
      }
      /// <summary>
      /// Releasing here and then suppressing finalization stops the finalizer from repeating the
      /// native teardown.
      /// </summary>
      public void Dispose ()
      {
         Dispose ( true );
         GC.SuppressFinalize ( this );
      }
   }
   /// <summary>
   /// Same lifecycle as V5ClientHandle, holding a conference-sink holder; it also exposes the raw
   /// holder through ToStd.
   /// </summary>
   public class ConferenceEventHandle : IDisposable
   {
      unsafe private std.NativeConferenceSink* sptr;
      unsafe public ConferenceEventHandle ( void* reserved )
      {
         std.NativeConferenceSink* holder = (std.NativeConferenceSink*) Module1.@new ( 8u );
         if ( holder != null )
         {
            sptr = Module1.ConstructConferenceSinkHolder ( holder );
         }
         else
         {
            sptr = null;
         }
      }
      unsafe public ConferenceEventHandle () : this ( null )
      {
      }
      ~ConferenceEventHandle ()
      {
         Dispose ( false );
      }
      unsafe private void ReleaseOnDispose ()
      {
         std.NativeConferenceSink* sp = sptr;
         if ( sp != null )
         {
            Module1.DestroyConferenceSinkHolder ( sp );
            Module1.delete ( sp );
         }
         sptr = null;
      }
      unsafe private void ReleaseOnFinalize ()
      {
         std.NativeConferenceSink* sp = sptr;
         if ( sp != null )
         {
            Module1.DestroyConferenceSinkHolder ( sp );
            Module1.delete ( sp );
         }
         sptr = null;
      }
      /// <summary>
      /// Passes the sink pointer to Module1.StoreConferenceSink together with this handle's holder.
      /// </summary>
      unsafe public void SetConferenceSink ( libv5liteWrapper.V5ConferenceEventSink* p )
      {
         Module1.StoreConferenceSink ( sptr, p );
      }
      unsafe public libv5liteWrapper.V5ConferenceEventSink* op_MemberSelection ()
      {
         return Module1.GetConferenceSink ( sptr );
      }
      /// <summary>
      /// The handle keeps ownership: Dispose deletes this same pointer, so a copy taken here must
      /// not be used after disposal.
      /// </summary>
      unsafe public std.NativeConferenceSink* ToStd ()
      {
         return sptr;
      }
      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose ( [MarshalAs ( UnmanagedType.U1 )] bool disposing )
      {
         if ( disposing )
         {
            ReleaseOnDispose ();
         }
         else
         {
            ReleaseOnFinalize ();
         }
      }
      public void Dispose ()
      {
         Dispose ( true );
         GC.SuppressFinalize ( this );
      }
   }
   /// <summary>
   /// Mirrors ConferenceEventHandle for a chat-sink holder, with SetChatSink, op_MemberSelection
   /// and ToStd forwarding to the chat routines.
   /// </summary>
   public class ChatEventHandle : IDisposable
   {
      unsafe private std.NativeChatSink* sptr;
      unsafe public ChatEventHandle ( void* reserved )
      {
         std.NativeChatSink* holder = (std.NativeChatSink*) Module1.@new ( 8u );
         if ( holder != null )
         {
            sptr = Module1.ConstructChatSinkHolder ( holder );
         }
         else
         {
            sptr = null;
         }
      }
      unsafe public ChatEventHandle () : this ( null )
      {
      }
      ~ChatEventHandle ()
      {
         Dispose ( false );
      }
      unsafe private void ReleaseOnDispose ()
      {
         std.NativeChatSink* sp = sptr;
         if ( sp != null )
         {
            Module1.DestroyChatSinkHolder ( sp );
            Module1.delete ( sp );
         }
         sptr = null;
      }
      unsafe private void ReleaseOnFinalize ()
      {
         std.NativeChatSink* sp = sptr;
         if ( sp != null )
         {
            Module1.DestroyChatSinkHolder ( sp );
            Module1.delete ( sp );
         }
         sptr = null;
      }
      unsafe public void SetChatSink ( libv5liteWrapper.V5ChatEventSink* p )
      {
         Module1.StoreChatSink ( sptr, p );
      }
      unsafe public libv5liteWrapper.V5ChatEventSink* op_MemberSelection ()
      {
         return Module1.GetChatSink ( sptr );
      }
      /// <summary>
      /// Returns null if allocation failed or the handle is already disposed.
      /// </summary>
      unsafe public std.NativeChatSink* ToStd ()
      {
         return sptr;
      }
      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose ( [MarshalAs ( UnmanagedType.U1 )] bool disposing )
      {
         if ( disposing )
         {
            ReleaseOnDispose ();
         }
         else
         {
            ReleaseOnFinalize ();
         }
      }
      public void Dispose ()
      {
         Dispose ( true );
         GC.SuppressFinalize ( this );
      }
   }
   /// <summary>
   /// Mirrors ConferenceEventHandle for a device-sink holder.
   /// </summary>
   public class DeviceEventHandle : IDisposable
   {
      unsafe private std.NativeDeviceSink* sptr;
      unsafe public DeviceEventHandle ( void* reserved )
      {
         std.NativeDeviceSink* holder = (std.NativeDeviceSink*) Module1.@new ( 8u );
         if ( holder != null )
         {
            sptr = Module1.ConstructDeviceSinkHolder ( holder );
         }
         else
         {
            sptr = null;
         }
      }
      unsafe public DeviceEventHandle () : this ( null )
      {
      }
      ~DeviceEventHandle ()
      {
         Dispose ( false );
      }
      unsafe private void ReleaseOnDispose ()
      {
         // sptr is cleared on both branches, so methods called after release forward a null holder
         // to Module1.
         std.NativeDeviceSink* sp = sptr;
         if ( sp != null )
         {
            Module1.DestroyDeviceSinkHolder ( sp );
            Module1.delete ( sp );
         }
         sptr = null;
      }
      unsafe private void ReleaseOnFinalize ()
      {
         std.NativeDeviceSink* sp = sptr;
         if ( sp != null )
         {
            Module1.DestroyDeviceSinkHolder ( sp );
            Module1.delete ( sp );
         }
         sptr = null;
      }
      unsafe public void SetDeviceSink ( libv5liteWrapper.V5DeviceEventSink* p )
      {
         Module1.StoreDeviceSink ( sptr, p );
      }
      unsafe public libv5liteWrapper.V5DeviceEventSink* op_MemberSelection ()
      {
         return Module1.GetDeviceSink ( sptr );
      }
      unsafe public std.NativeDeviceSink* ToStd ()
      {
         return sptr;
      }
      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose ( [MarshalAs ( UnmanagedType.U1 )] bool disposing )
      {
         if ( disposing )
         {
            ReleaseOnDispose ();
         }
         else
         {
            ReleaseOnFinalize ();
         }
      }
      /// <summary>
      /// Dispose(true) selects ReleaseOnDispose; the finalizer's Dispose(false) selects
      /// ReleaseOnFinalize.
      /// </summary>
      public void Dispose ()
      {
         Dispose ( true );
         GC.SuppressFinalize ( this );
      }
   }
}
