/*
 * Session access. GetLoggedinUser reads only the "NetNetUser" key, giving null when it is unset
 * and throwing InvalidCastException if a non-User is stored there.
 */
using System.Web;
using LORVETRO.TradingBL;

namespace LORVETRO
{
    public class SessionManager
    {
        public static User GetLoggedinUser
        {
            get { return (User)HttpContext.Current.Session["NetNetUser"]; }
        }

        public static void AddSession(string strKey, object value)
        {
            HttpContext.Current.Session[strKey] = value;
        }
    }
}
