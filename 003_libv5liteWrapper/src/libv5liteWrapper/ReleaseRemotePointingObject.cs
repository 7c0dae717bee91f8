/*
 * Exposes acknowledgement and rejection of a release-remote-pointing-object request as two
 * argument-free events that library code fires through InvokeAck and InvokeNack.
 */
using quabero;
using privetia;
using libv5liteWrapper;

namespace libv5liteWrapper
{
public class ReleaseRemotePointingObject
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
      // Copying first keeps the check and the call on the same delegate instance.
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
