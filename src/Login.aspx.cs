/*
 * Code-behind for the login page. It configures the LoginUC1 control from config on each request,
 * then routes the three buttons. Login and force login both end in ShowLogon, which asks the
 * control to authenticate and writes either a logged-in summary or the refusal text into the
 * control's message label.
 */
using System;
using System.Web.UI;
using LORVETRO.GenericBL;

namespace LORVETRO
{
    public class Login : Page
    {
        protected LoginUC LoginUC1;

        /// <summary>
        /// Captions and config-driven flags are reassigned on every request, postbacks included,
        /// before the control's setup calls run.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            LoginUC1.useVKCaption = "Use Virtual Keyboard";
            LoginUC1.rememberidCaption = "Remember my User Id";
            LoginUC1.appmodeCaption = "Application Mode";
            LoginUC1.refreshCaption = "Refresh";
            LoginUC1.streamCaption = "Streaming";
            LoginUC1.IsMobileDevice = Request.Browser.IsMobileDevice;
            LoginUC1.VirtualKeyboard = ConfigManager.VIRTUAL_KEYBOARD;
            LoginUC1.XplazaSwitch = ConfigManager.XPLAZA_SWITCH;
            LoginUC1.SetValidationMessages();
            LoginUC1.EnblDeblJSDiv();
            LoginUC1.SetLoginThroughODIN();
            // Skipped on postbacks. A missing DEFAULT_LOGIN_MODE setting converts to 0, while a
            // non-numeric one throws FormatException.
            if (!IsPostBack)
            {
                LoginUC1.SetApplicationMode(Convert.ToInt32(ConfigManager.DEFAULT_LOGIN_MODE));
                LoginUC1.GetClientCookie();
            }
            LoginUC1.SetProxyFields();
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            ShowLogon(false);
        }

        protected void btnForceLogin_Click(object sender, EventArgs e)
        {
            // An empty string counts as success and leads to a fresh logon with bForceLogin true.
            // Any other text is shown, and no logon is tried.
            string strMsg = LoginUC1.ForceLogout();
            if (strMsg != "")
                LoginUC1.lblLogonMsgText = strMsg;
            else
                ShowLogon(true);
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            LoginUC1.ClearForm();
        }

        private void ShowLogon(bool bForceLogin)
        {
            string logonCode = "";
            string logonMsg = "";
            string strUserId = "";
            string strGroupId = "";
            bool bLoginThroughOdin = false;

            // AuthenticateUser fills the ref values and reports success. On success,
            // SessionManager must already hold the logged-in User, because its LoginMode is read
            // straight away.
            if (LoginUC1.AuthenticateUser(ref logonCode, ref logonMsg, ref strUserId, ref strGroupId, ref bLoginThroughOdin, bForceLogin))
            {
                // Casting LoginMode to TradingMode prints the enum name, so 1 gives "DEMO of
                // member FT01 is logged in, Streaming mode". A number outside the enum prints as
                // digits.
                LoginUC1.lblLogonMsgText = strUserId + " of member " + strGroupId + " is logged in, "
                    + (GenericEnums.TradingMode)SessionManager.GetLoggedinUser.LoginMode + " mode";
                if (LoginUC1.IsProxyEnabled)
                    LoginUC1.lblLogonMsgText += ", through proxy " + LoginUC1.ProxyIP + ":" + LoginUC1.ProxyPort;
            }
            else
            {
                LoginUC1.lblLogonMsgText = logonMsg;
            }
        }
    }
}
