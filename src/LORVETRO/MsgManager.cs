/*
 * The message text is the appSettings entry keyed by the code itself, so an unknown code gives
 * null.
 */
using System.Configuration;

namespace LORVETRO
{
    public class MsgManager
    {
        public static string GetMsgCodeValue(string strMsgCode)
        {
            return ConfigurationManager.AppSettings[strMsgCode];
        }
    }
}
