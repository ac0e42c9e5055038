/*
 * Appends one line per exception to App_Data/ErrorLog.txt under the application root, creating the
 * folder if it is missing. The line is time | page | method | message, followed by the stack trace
 * only when the status argument is exactly "ON" (case-sensitive).
 */
using System;
using System.IO;
using System.Web;

namespace LORVETRO.GenericBL
{
    public class ErrorLog
    {
        /// <summary>
        /// ex must not be null, since its Message is read unconditionally.
        /// </summary>
        public static void WriteLog(string strPage, string strMethod, string strStackTraceStatus, Exception ex)
        {
            string strFolder = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data");
            Directory.CreateDirectory(strFolder);
            string strEntry = DateTime.Now + " | " + strPage + " | " + strMethod + " | " + ex.Message + Environment.NewLine;
            if (strStackTraceStatus == "ON")
                strEntry += ex.StackTrace + Environment.NewLine;
            File.AppendAllText(Path.Combine(strFolder, "ErrorLog.txt"), strEntry);
        }
    }
}
