/*
 * Builds LCD update event data from a VSP message's LENGTH, START and LCD values.
 * InitializeMessage returns true only when both numbers parse; otherwise the fields keep their
 * previous values.
 */
using System;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.CoreServices.ElroZo.Tapi
   {
   [Serializable]
   public class LCDChangedEventArgs : Lorritor.CoreServices.ElroZo.Tapi.LorritorEventArgs
      {
      public override bool InitializeMessage(Lorritor.CoreServices.ElroZo.Tapi.VspMessage vspMessage)
         {
         bool result = false;

         try
            {
            int len = 0;
            string strLen = "";
            
            int startValue = 0;
            string strStart = "";

            string strMsg = "";

            strLen = vspMessage.GetMessageValue("LENGTH");
            strStart = vspMessage.GetMessageValue("START");
            strMsg = vspMessage.GetMessageValue("LCD");
            
            // Both values must parse before anything is stored, so LENGTH "12" with START "x"
            // returns false and leaves Length, Start and Message unchanged. The LCD text is not
            // checked.
            if (int.TryParse(strLen, out len) == true && int.TryParse(strStart, out startValue) == true)
               {
               this.length = len;
               this.start = startValue;
               this.message = strMsg;
               result = true;
               }
            }
         catch (Exception exc)
            {
            // Any exception, such as one from a null vspMessage, is logged and gives a false
            // result instead of propagating.
            Log.OutputError("LCDChangedEventArg error - " + exc.Message + " - " + exc.StackTrace);
            }

         return result;
         }

      public int Length
         {
         get { return length; }
         }
      public int Start
         {
         get { return start; }
         }
      public string Message
         {
         get { return message; }
         }

      int length = 0;
      int start = 0;
      string message = "";
      }
   }
