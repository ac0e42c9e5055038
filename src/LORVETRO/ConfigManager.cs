/*
 * Typed access to appSettings keys of the same names. Every getter reads
 * ConfigurationManager.AppSettings on each access and returns the raw string, or null when the key
 * is absent. Conversion is left to callers. For example, User.SendRequest converts OC_SERVER_PORT
 * with Convert.ToInt32, which turns null into 0 and throws FormatException on non-numeric text.
 */
using System.Configuration;

namespace LORVETRO
{
    public class ConfigManager
    {
        public static string APP_MODE_FLAG
        {
            get { return ConfigurationManager.AppSettings["APP_MODE_FLAG"]; }
        }
        public static string TERMS_AND_CONDITION_CHECK
        {
            get { return ConfigurationManager.AppSettings["TERMS_AND_CONDITION_CHECK"]; }
        }
        public static string FT_RESERVED
        {
            get { return ConfigurationManager.AppSettings["FT_RESERVED"]; }
        }
        public static string XPLAZA_SWITCH
        {
            get { return ConfigurationManager.AppSettings["XPLAZA_SWITCH"]; }
        }
        public static string VIRTUAL_KEYBOARD
        {
            get { return ConfigurationManager.AppSettings["VIRTUAL_KEYBOARD"]; }
        }
        public static string DEFAULT_LOGIN_MODE
        {
            get { return ConfigurationManager.AppSettings["DEFAULT_LOGIN_MODE"]; }
        }
        public static string OC_SERVER_IP
        {
            get { return ConfigurationManager.AppSettings["OC_SERVER_IP"]; }
        }
        public static string OC_SERVER_PORT
        {
            get { return ConfigurationManager.AppSettings["OC_SERVER_PORT"]; }
        }
    }
}
