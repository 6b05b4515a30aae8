/*
 * Holds a set of account code rows and relays account code operations and notifications. Refresh
 * and UpdateAccountCodes forward to ElroZoTapi.CoreTapi and log any exception instead of throwing.
 * ProcessAccountCodesNotificationEvent raises the static AccountCodesNotificationEvent, switching
 * to a UI thread first when the object ElroZoTapi.LastTarget returns for that event is a Windows
 * Forms control. Rows are held both in a dictionary that XML serialization skips and in an
 * ArrayList that it writes; nothing here copies one into the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;
using Lorritor.Shared.Code;

namespace Lorritor.CoreServices.ElroZo.Tapi.AccountCodes
{
    [Serializable]
    public class LorritorAccountCodes
    {
        #region Public Delegate Events

        /// <summary>
        /// Static, so subscribers are shared across all instances and stay referenced until they
        /// unsubscribe.
        /// </summary>
        public static event AccountCodesNotificationEventHandler AccountCodesNotificationEvent;

        #endregion
        public static void Refresh()
        {
            try
            {
                ElroZoTapi.CoreTapi.RefreshAccountCodes();

            }
            catch (Exception ex)
            {
                Log.OutputError("Refresh Failed " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true when the update call succeeds; false when it throws.
        /// </summary>
        public static bool UpdateAccountCodes(LorritorAccountCodes accountCodes)
        {
            // True means only that the forwarded call returned without throwing, not that any row
            // changed.
            bool result = false;
            try
            {
                ElroZoTapi.CoreTapi.UpdateAccountCodes(accountCodes);
                result = true;
            }
            catch (Exception ex)
            {
                Log.OutputError("UpdateAccountCodes Failed " + ex.Message + " - " + ex.StackTrace);
            }
            return result;
        }

        internal static bool ProcessAccountCodesNotificationEvent(AccountCodesNotificationEventArg lorritorEventArg)
        {
            var result = false;

            // With no subscribers nothing is raised and false is returned.
            if (AccountCodesNotificationEvent != null)
            {
                Log.OutputDebug("Account Codes Notification Event");

                // IsSubclassOf is true only for types derived from Control, not for Control
                // itself; the whole invocation list then runs inside UIThread.
                if (ElroZoTapi.LastTarget(AccountCodesNotificationEvent).GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
                {
                    var control = (System.Windows.Forms.Control)(ElroZoTapi.LastTarget(AccountCodesNotificationEvent));
                    control.UIThread(() =>
                    {
                        AccountCodesNotificationEvent(lorritorEventArg);
                        // Because this is set inside the lambda, true is returned only if UIThread
                        // has run the lambda before it returns.
                        result = true;
                    });
                }
                else
                {
                    AccountCodesNotificationEvent(lorritorEventArg);
                    result = true;
                }
            }

            return result;

        }


        #region Public Properties

        /// <summary>
        /// XmlSerializer does not handle Dictionary types; this one is skipped and comes back empty
        /// after XML deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<string, LorritorAccountCodesRow> AccountCodesDictionary
        {
            get { return accountCodesDictionary; }
            set { accountCodesDictionary = value; }
        }

        [System.Xml.Serialization.XmlArray("AccountCodesList")]
        [System.Xml.Serialization.XmlArrayItem("AccountCodesRow", typeof(LorritorAccountCodesRow))]
        public ArrayList AccountCodesList
        {
            get { return this.accountCodesList; }
            set { this.accountCodesList = value; }
        }

        #endregion

        #region private data members

        Dictionary<string, LorritorAccountCodesRow> accountCodesDictionary = new Dictionary<string, LorritorAccountCodesRow>();
        ArrayList accountCodesList = new ArrayList();

        #endregion

    }

    [Serializable]
    public class AccountCodesNotificationEventArg : LorritorEventArgs
    {
        /// <summary>
        /// The VspMessage is ignored and true is returned; the payload comes only from setting
        /// AccountCodes.
        /// </summary>
        public override bool InitializeMessage(VspMessage vspMessage)
        {
            return true;
        }

        public LorritorAccountCodes AccountCodes
        {
            get
            {
                return accountCodes;
            }
            set
            {
                accountCodes = value;
            }
        }

        LorritorAccountCodes accountCodes = null;
    }
}
