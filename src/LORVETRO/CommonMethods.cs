/*
 * Returns the request's remote address, which is a proxy's address when one sits in between.
 */
using System.Web.UI;

namespace LORVETRO
{
    public class CommonMethods
    {
        public static string GetClientIpAddress(Page page)
        {
            return page.Request.UserHostAddress;
        }
    }
}
