using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;

namespace Lorritor.CoreServices.ElroZo.Tapi.DynamicLists
   {
   public class ExtensionDynamicListRow
      {
      #region Custom row variables
      private string extension = "";
      private string name = "";
      /// <summary>
      /// The port on which the extension is defined.
      /// This is a string because we need to pass it into
      /// functions that expect a string.
      /// </summary>
      private string port = "0";
      private bool cellularDevice = false;

      /// <summary>
      /// A null source leaves the defaults in place: empty extension and name, port "0", and not a
      /// cellular device.
      /// </summary>
      public ExtensionDynamicListRow(DynamicListRow dlSource)
         {
         if (dlSource != null)
            {
            this.extension = dlSource.DynamicListRowDataDictionary["EXTENSION"];
            this.name = dlSource.DynamicListRowDataDictionary["NAME"];
            this.port = dlSource.DynamicListRowDataDictionary["PORT"];
            // The source row carries no cellular flag, so this is always false here; only the
            // CellularDevice setter can change it.
            this.cellularDevice = false;
            }
         }

      /// <summary>
      /// With no extension only the name is shown; otherwise both are joined, e.g. name "Reception"
      /// and extension "201" give "Reception - 201".
      /// </summary>
      public override string ToString()
         {
         if (string.IsNullOrEmpty(this.extension))
            {
            return this.name;
            }
         else
            return this.name + " - " + this.extension;
         }
      
      public string Extension
         {
         get { return this.extension; }
         set { this.extension = value; }
         }

      public string Name
         {
         get { return this.name; }
         set { this.name = value; }
         }

      /// <summary>
      /// The port number on which the extension is defined.
      /// The number is defined as a string because it is
      /// used in functions that expect a string.
      /// </summary>
      public string Port
         {
         get { return this.port; }
         set { this.port = value; }
         }

      public bool CellularDevice
         {
         get { return this.cellularDevice; }
         set { this.cellularDevice = value; }
         }
      #endregion
      }
   }
