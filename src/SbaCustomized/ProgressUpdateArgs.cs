/*
 * Carries one progress report, made up of a percentage, a message type and a text, from the
 * installer to its listeners.
 */
using System;

namespace SbaCustomized
{
   public class ProgressUpdateArgs : EventArgs
   {
      public ProgressUpdateArgs()
      {
      }

      public ProgressUpdateArgs(int percent, ProgressMessageType messageType, String message)
      {
         PercentComplete = percent;
         Message = message;
         MessageType = messageType;
      }

      private String _Message = "";
      public String Message
      {
         get { return _Message; }
         set { _Message = value; }
      }

      private ProgressMessageType _MessageType;
      public ProgressMessageType MessageType
      {
         get { return _MessageType; }
         set { _MessageType = value; }
      }

      private int _PercentComplete;
      public int PercentComplete
      {
         get
         {
            return _PercentComplete;
         }
         set
         {
            // Values outside 0–100 throw here, whether set directly or through the three-argument
            // constructor, so callers must keep within range before assigning. Both 0 and 100 are
            // accepted.
            if (value < 0 || value > 100)
               throw new ArgumentOutOfRangeException("PercentComplete", "Valid range is 0-100");
            else
               _PercentComplete = value;
         }
      }
   }
}
