/*
 * Signals a request's acceptance or rejection to subscribers through parameterless OnAck and
 * OnNack events, raised internally by the library or by subclasses.
 */
using quabero;
using privetia;
using libv5liteWrapper;
using libv5liteWrapper.Interop;

namespace libv5liteWrapper
{
public class AnswerEnqueteRequest
{
   public delegate void AckHandler();
   public delegate void NackHandler();

   public event AckHandler OnAck;
   protected void raise_OnAck()
   {
      // The local copy keeps a concurrent unsubscribe from nulling the delegate between the check
      // and the call.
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
      NackHandler temp = OnNack;
      if( temp != null )
      {
         temp();
      }
   }
}
}
