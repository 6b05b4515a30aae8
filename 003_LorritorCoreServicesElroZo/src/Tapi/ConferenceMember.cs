/*
 * Holds one conference participant's name, number and call ID with its connection status, as a
 * serializable record whose only behavior is a space-joined text form.
 */
using System;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.CoreServices.ElroZo.Tapi
   {
   [Serializable]
   public class ConferenceMember
      {
      private string name = "";
      private string callID = "";
      private string number = "";
      /// <summary>
      /// New members start as UnconnectedMember until ConferenceMemberStatus is assigned.
      /// </summary>
      private ConferenceMemberType conferenceMemberType = ConferenceMemberType.UnconnectedMember;

      public ConferenceMember()
         {
         }

      #region Access methods
      public string Name
         {
         get { return this.name; }
         set { this.name = value; }
         }

      public string CallID
         {
         get { return this.callID; }
         set { this.callID = value; }
         }

      public string Number
         {
         get { return this.number; }
         set { this.number = value; }
         }

      public override string ToString()
         {
         // Empty fields are not skipped, so name "Ann", an empty number and call ID "7" give "Ann
         // 7", with two spaces.
         return this.name + " " + this.number + " " + this.callID;
         }

      /// <summary>
      /// Members are either disconnected, part of the active state, part of the backed up state
      /// </summary>
      public ConferenceMemberType ConferenceMemberStatus
         {
         get { return this.conferenceMemberType; }
         set { this.conferenceMemberType = value; }
         }
      #endregion
      }
   }
