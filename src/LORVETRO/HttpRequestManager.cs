/*
 * Cookie helpers built on HttpContext.Current, so they work only inside a request. getCookie gives
 * null for an absent cookie. setCookie expires intDays from now, so zero or negative days make
 * browsers drop it.
 */
using System;
using System.Web;

namespace LORVETRO
{
    public class HttpRequestManager
    {
        public static HttpCookie getCookie(string strName)
        {
            return HttpContext.Current.Request.Cookies[strName];
        }

        public static void setCookie(string strName, string strValue, int intDays)
        {
            HttpCookie cookie = new HttpCookie(strName, strValue);
            cookie.Expires = DateTime.Now.AddDays(intDays);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
    }
}
