/*
 * Carries the outcome of a remote-pointing-object operation to subscribers as parameterless OnAck
 * and OnNack events, raised from inside the library or from a subclass.
 */
using quabero;
using privetia;


namespace libv5liteWrapper
{
public class RemotePointingObject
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
      // An empty invocation list leaves temp null, so the call is skipped.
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
