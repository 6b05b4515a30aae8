/*
 * Records a held call's name, number, port, hold time and exclusive and recall flags, and can take
 * the call back off hold by simulating keypad input. RecallFromHold reads only exclusiveHold and
 * port, so set these before calling it.
 */
using System;
using System.Threading;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.Keys;

namespace Lorritor.CoreServices.ElroZo.Tapi
   {
   [Serializable]
   public class HeldCall
      {
      #region Access methods
      public void RecallFromHold()
         {
         // An exclusive hold is resumed with one key code; otherwise a different code is sent and
         // the port string is then dialed as digits.
         if(this.exclusiveHold)
            {
            LorritorKeys.DoKeyPressCode("19~");
            }
         else
            {
            LorritorKeys.DoKeyPressCode("18~");
            // The 500 ms pause separates the key press from the dialed digits and blocks the
            // calling thread.
            Thread.Sleep(500);
            ElroZoTapi.DialDigits(this.port);
            }
         }

      public string Name
         {
         get { return this.name; }
         set { this.name = value; }
         }
      public string Number
         {
         get { return this.number; }
         set { this.number = value; }
         }
      public string Port
         {
         get { return this.port; }
         set { this.port = value; }
         }
      public TimeSpan Time
         {
         get { return this.time; }
         set { this.time = value; }
         }
      public bool ExclusiveHold
         {
         get { return this.exclusiveHold; }
         set { this.exclusiveHold = value; }
         }
      public bool Recall
         {
         get { return this.recall; }
         set { this.recall = value; }
         }
      #endregion

      string name = "";
      string number = "";
      string port = "";
      TimeSpan time = new TimeSpan(0);
      bool exclusiveHold = false;
      bool recall = false;
      }
   }
