/*
 * Reports acceptance or refusal of a request to start an enquete by raising OnAck or OnNack;
 * internal Invoke methods serve library code and protected raise methods serve subclasses.
 */
using quabero;
using privetia;
using libv5liteWrapper;
using libv5liteWrapper.Interop;

namespace libv5liteWrapper
{
   public class RequestStartEnqueteRequest
   {
      public delegate void AckHandler();
      public delegate void NackHandler();

      public event AckHandler OnAck;
      protected void raise_OnAck()
      {
         AckHandler temp = OnAck;
         if( temp != null )
         {
            temp();
         }
      }

      public event NackHandler OnNack;
      protected void raise_OnNack()
      {
         NackHandler temp = OnNack;
         if( temp != null )
         {
            temp();
         }
      }

      internal void InvokeAck()
      {
         AckHandler temp = OnAck;
         if( temp != null )
         {
            temp();
         }
      }

      internal void InvokeNack()
      {
         // Taking a local copy stops a concurrent unsubscribe from turning the delegate null
         // between the test and the call.
         NackHandler temp = OnNack;
         if( temp != null )
         {
            temp();
         }
      }
   }
}
