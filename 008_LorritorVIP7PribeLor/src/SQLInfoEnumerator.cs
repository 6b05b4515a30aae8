/*
 * Allocates an ODBC environment, sets it to ODBC 3, and allocates a connection handle. It then
 * makes one SQLBrowseConnect call with the caller's connection string. Only the SQL_NEED_DATA
 * answer, meaning the driver lists the attributes it still needs, is kept as text. The connection
 * is then disconnected, the handles are freed, and the first braced list in the text is split into
 * names. If any step fails, the result is an empty array.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace TalvoTo
{
    /// <summary>
    /// Lists the SQL servers that an ODBC driver can browse to, through SQLBrowseConnect (odbc32,
    /// Windows ODBC). The first browse step answers "SERVER:Server={a,b,...};..." and the names
    /// between the braces are returned.
    /// </summary>
    public class SQLInfoEnumerator
    {
        /// <summary>
        /// These are the ODBC API's handle types, attribute and return codes, passed to odbc32
        /// unchanged.
        /// </summary>
        private const short SQL_HANDLE_ENV = 1;
        private const short SQL_HANDLE_DBC = 2;
        private const int SQL_ATTR_ODBC_VERSION = 200;
        private const int SQL_OV_ODBC3 = 3;
        private const short SQL_SUCCESS = 0;
        private const short SQL_SUCCESS_WITH_INFO = 1;
        private const short SQL_NEED_DATA = 99;
        private const short RESULT_SIZE = short.MaxValue;

        [DllImport("odbc32.dll")]
        private static extern short SQLAllocHandle(short handleType, IntPtr inputHandle, out IntPtr outputHandle);

        [DllImport("odbc32.dll")]
        private static extern short SQLSetEnvAttr(IntPtr environmentHandle, int attribute, IntPtr valuePtr, int stringLength);

        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        private static extern short SQLBrowseConnect(IntPtr connectionHandle, StringBuilder inString, short inStringLength,
            StringBuilder outString, short outStringLength, out short outStringLengthNeeded);

        [DllImport("odbc32.dll")]
        private static extern short SQLDisconnect(IntPtr connectionHandle);

        [DllImport("odbc32.dll")]
        private static extern short SQLFreeHandle(short handleType, IntPtr handle);

        public string[] EnumerateSQLServersDatabases(string odbcConnect)
        {
            IntPtr environment = IntPtr.Zero;
            IntPtr connection = IntPtr.Zero;
            // The text starts empty, so a failed allocation or any browse answer other than
            // SQL_NEED_DATA parses to an empty array.
            string browseResult = "";

            try
            {
                // The && chain stops at the first step that doesn't succeed, so a connection
                // handle is only allocated on an environment set to ODBC 3.
                if (Succeeded(SQLAllocHandle(SQL_HANDLE_ENV, IntPtr.Zero, out environment)) &&
                    Succeeded(SQLSetEnvAttr(environment, SQL_ATTR_ODBC_VERSION, (IntPtr)SQL_OV_ODBC3, 0)) &&
                    Succeeded(SQLAllocHandle(SQL_HANDLE_DBC, environment, out connection)))
                {
                    StringBuilder inString = new StringBuilder(odbcConnect);
                    StringBuilder outString = new StringBuilder(RESULT_SIZE);
                    short lengthNeeded = 0;

                    if (SQLBrowseConnect(connection, inString, (short)inString.Length, outString, RESULT_SIZE, out lengthNeeded) == SQL_NEED_DATA)
                    {
                        browseResult = outString.ToString();
                    }
                    // Disconnecting ends the browse that SQLBrowseConnect began on the connection
                    // before its handle is freed.
                    SQLDisconnect(connection);
                }
            }
            finally
            {
                // The connection is freed before its environment, because ODBC needs child handles
                // released first. A handle still at zero was never allocated and is skipped.
                if (connection != IntPtr.Zero)
                {
                    SQLFreeHandle(SQL_HANDLE_DBC, connection);
                }
                if (environment != IntPtr.Zero)
                {
                    SQLFreeHandle(SQL_HANDLE_ENV, environment);
                }
            }

            return ParseBrowseResult(browseResult);
        }

        private static bool Succeeded(short result)
        {
            // ODBC treats SQL_SUCCESS_WITH_INFO as success that comes with diagnostics, so both
            // codes count as success.
            return result == SQL_SUCCESS || result == SQL_SUCCESS_WITH_INFO;
        }

        /// <summary>
        /// For "SERVER:Server={a,b};UID:Login ID=?" the text between the first '{' and the next '}'
        /// is "a,b", which gives ["a","b"]. Braces with nothing in them, or no braces at all, give
        /// an empty array, and only the first braced list is read.
        /// </summary>
        private static string[] ParseBrowseResult(string browseResult)
        {
            int start = browseResult.IndexOf('{');
            int end = browseResult.IndexOf('}', start + 1);

            if (start < 0 || end < 0)
            {
                return new string[0];
            }
            return browseResult.Substring(start + 1, end - start - 1).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
