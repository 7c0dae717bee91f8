/*
 * Declares two request types, one for an answer-enquete notice and one for an answer-close notice,
 * each exposing parameterless OnAck and OnNack events. The internal Invoke methods let library
 * code fire an outcome, and the protected raise methods let subclasses do the same.
 */
using quabero;
using privetia;
using libv5liteWrapper;


namespace libv5liteWrapper
{
   public class NoticeAnswerEnqueteRequest
   {
      public delegate void AckHandler();
      public delegate void NackHandler();

      /// <summary>
      /// With no subscribers the event field is null, and firing it does nothing.
      /// </summary>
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
         NackHandler temp = OnNack;
         if( temp != null )
         {
            temp();
         }
      }
   }

   public class NoticeAnswerCloseRequest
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
         // Because of the local copy, a handler removed on another thread after the check is still
         // called once rather than causing a call through null.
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
