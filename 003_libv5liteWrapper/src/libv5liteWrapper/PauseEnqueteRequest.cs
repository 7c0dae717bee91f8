/*
 * Notifies subscribers whether a pause-enquete request succeeded by firing OnAck or OnNack,
 * neither of which carries any arguments.
 */
using quabero;
using privetia;
using libv5liteWrapper;


namespace libv5liteWrapper
{
public class PauseEnqueteRequest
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
      // Both Invoke methods fire nothing when no handler is attached, since the copied delegate is
      // then null.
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
