/*
 * Tells subscribers whether a request-remote-pointing-object call was acknowledged, through OnAck
 * and OnNack events that pass no arguments.
 */
using quabero;
using privetia;
using libv5liteWrapper;

namespace libv5liteWrapper
{
public class RequestRemotePointingObject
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
      // Every handler on the copied list runs in subscription order, and a handler that throws
      // stops the rest from running.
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
