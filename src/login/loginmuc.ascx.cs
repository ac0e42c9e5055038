/*
 * Renders a login form as a user control and signs the user in. The host page first prepares the
 * form through the setters and setup methods: XplazaSwitch, SetApplicationMode, IsMobileDevice
 * before SetLoginThroughODIN, the validation messages, the proxy panel and the values restored
 * from cookies. AuthenticateUser then takes credentials either from the form or, on a forced
 * login, from the user already in session. It builds a User and stores it in session on success or
 * on password-expiry codes, writes remember-me cookies, and copies proxy settings into fields that
 * the read-only Proxy properties expose. ForceLogout asks the session user to end its other
 * session and returns a message for display.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Web.Caching;
using System.Web.Profile;
using LORVETRO;
using LORVETRO.TradingBL;
using LORVETRO.GenericBL;
using FTWebControl;

public class LoginUC : LORVETRO.BaseUC
{
    /// <summary>
    /// Server-side handles to the elements of the control's markup; the methods below read their
    /// values and toggle their style, visibility and validator state.
    /// </summary>
    protected FTWebLabel lblLogonMsg;
    protected HtmlGenericControl divJSEnabled;
    protected ValidationSummary LoginValidationSummary;
    protected FTWebLiteral FTWebLiteral13;
    protected HtmlInputText txtGroupID;
    protected FTWebLiteral FTWebLiteral1;
    protected HtmlGenericControl clientid;
    protected HtmlInputText txtClientID;
    protected FTWebLiteral FTWebLiteral2;
    protected HtmlGenericControl password;
    protected HtmlInputPassword txtPassword;
    protected HtmlInputCheckBox chkUseVK;
    protected HtmlInputCheckBox chkRememberMyId;
    protected HtmlInputCheckBox chkUseProxy;
    protected FTWebLiteral FTWebLiteral3;
    protected HtmlGenericControl divNr;
    protected FTWebLabel proxyIp;
    protected HtmlInputText txtProxyIP;
    protected FTWebLabel proxyPort;
    protected HtmlInputText txtProxyPort;
    protected FTWebLabel proxyUid;
    protected HtmlInputText txtProxyUid;
    protected FTWebLabel proxyPwd;
    protected HtmlInputText txtProxyPwd;
    protected HtmlInputCheckBox chkRememberProxy;
    protected FTWebLiteral rememberme;
    protected HtmlGenericControl divProxy;
    protected HtmlInputHidden hidDefaultLoginMode;
    protected HtmlInputRadioButton rRefresh;
    protected HtmlInputRadioButton rStream;
    protected HtmlGenericControl divAppMode;
    protected HtmlGenericControl divJSDisabled;
    protected FTWebRequiredFieldValidator rfvGroupId;
    protected FTWebRegularExpressionValidator revGroupId;
    protected FTWebRequiredFieldValidator rfvClientId;
    protected FTWebRequiredFieldValidator rfvPassword;
    protected FTWebRegularExpressionValidator revClientId;
    protected FTWebRegularExpressionValidator revPassword;
    protected FTWebRequiredFieldValidator rfvProxyIP;
    protected FTWebRequiredFieldValidator rfvProxyPort;
    protected FTWebRegularExpressionValidator revProxyIP;
    protected FTWebRegularExpressionValidator revProxyPort;

    /// <summary>
    /// Caption texts held for the hosting page; this class only stores and returns them through the
    /// caption properties.
    /// </summary>
    protected string _streamCaption = string.Empty;
    private string _refreshCaption = string.Empty;
    private string _useVKCaption = string.Empty;
    private string _rememberidCaption = string.Empty;
    private string _appmodeCaption = string.Empty;
    /// <summary>
    /// Proxy settings stay empty and bIsProxyEnabled stays false unless AuthenticateUser succeeds
    /// while chkUseProxy is checked.
    /// </summary>
    private string strProxyIP = string.Empty;
    private string strProxyPort = string.Empty;
    private string strProxyUid = string.Empty;
    private string strProxyPwd = string.Empty;
    private bool bIsProxyEnabled = false;
    /// <summary>
    /// Set through IsMobileDevice and read by SetLoginThroughODIN, so it must be assigned before
    /// that call to have any effect.
    /// </summary>
    protected bool bMobileDevice;


    /// <summary>
    /// Casts the context profile; an InvalidCastException is thrown if the configured profile is
    /// not a DefaultProfile.
    /// </summary>
    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, System.EventArgs e)
    {

    }
    public string lblLogonMsgText
    {
        set { lblLogonMsg.Text = value; }
        get { return (lblLogonMsg.Text); }
    }


    /// <summary>
    /// Swaps the validation summary control reference itself, not its text, despite the property
    /// name.
    /// </summary>
    public ValidationSummary LoginValidationSummaryText
    {
        set { LoginValidationSummary = value; }
        get { return (LoginValidationSummary); }
    }
    public string useVKCaption
    {
        get
        {
            return _useVKCaption;
        }

        set { _useVKCaption = value; }
    }
    public string rememberidCaption
    {
        get
        {
            return _rememberidCaption;
        }

        set { _rememberidCaption = value; }
    }
    public string appmodeCaption
    {
        get
        {
            return _appmodeCaption;
        }

        set { _appmodeCaption = value; }
    }
    public string refreshCaption
    {
        get
        {
            return _refreshCaption;
        }
        set { _refreshCaption = value; }
    }
    public string streamCaption
    {
        get
        {
            return _streamCaption;
        }
        set { _streamCaption = value; }
    }

    /// <summary>
    /// Pre-fills the form from cookies written by AuthenticateUser when the remember boxes were
    /// checked. A missing cookie leaves that field unchanged, and the proxy password is never
    /// restored because it is never written to a cookie.
    /// </summary>
    public void GetClientCookie()
    {

        HttpCookie logonClientIdCookie = LORVETRO.HttpRequestManager.getCookie("NetNetClientID");
        HttpCookie logonGroupIdCookie = LORVETRO.HttpRequestManager.getCookie("NetNetGroupIdCookie");
        HttpCookie logonProxyIPCookie = LORVETRO.HttpRequestManager.getCookie("NetNetProxyIP");
        HttpCookie logonProxyPortCookie = LORVETRO.HttpRequestManager.getCookie("NetNetProxyPort");
        HttpCookie logonProxyUidCookie = LORVETRO.HttpRequestManager.getCookie("NetNetProxyUid");

        if (logonClientIdCookie != null)
            txtClientID.Value = logonClientIdCookie.Value;

        if (logonGroupIdCookie != null)
            txtGroupID.Value = logonGroupIdCookie.Value;

        if (logonProxyIPCookie != null)
            txtProxyIP.Value = logonProxyIPCookie.Value;

        if (logonProxyPortCookie != null)
            txtProxyPort.Value = logonProxyPortCookie.Value;

        if (logonProxyUidCookie != null)
            txtProxyUid.Value = logonProxyUidCookie.Value;

    }
    /// <summary>
    /// Write-only; the value is read back only through bMobileDevice.
    /// </summary>
    public bool IsMobileDevice
    {
        set { bMobileDevice = value; }
    }
    /// <summary>
    /// Only the exact string "Y" turns the keyboard flag on; "y", null or any other value turns it
    /// off.
    /// </summary>
    public string VirtualKeyboard
    {
        set
        {
            if (value == "Y")
                bVirtualKB = true;
            else
                bVirtualKB = false;
        }
    }


    protected bool bVirtualKB = false;
    /// <summary>
    /// Decides in AuthenticateUser whether the member id is read from the form and saved to a
    /// cookie; set only through XplazaSwitch.
    /// </summary>
    protected bool bXPlazaEnabled = false;
    /// <summary>
    /// Read after AuthenticateUser returns; false on failure or when the proxy box is unchecked.
    /// </summary>
    public bool IsProxyEnabled
    {
        get
        {
            return bIsProxyEnabled;
        }
    }
    public string ProxyIP
    {
        get { return strProxyIP; }
    }
    public string ProxyPort
    {
        get { return strProxyPort; }
    }
    public string ProxyUid
    {
        get { return strProxyUid; }
    }
    public string ProxyPwd
    {
        get { return strProxyPwd; }
    }
    /// <summary>
    /// Only "ON" enables the member id. Any other value moves focus to the user id and disables
    /// both member id validators, so an empty member id box still passes the validity check in
    /// AuthenticateUser.
    /// </summary>
    public string XplazaSwitch
    {
        set
        {
            if (value == "ON")
            {
                bXPlazaEnabled = true;
                txtGroupID.Focus();
            }
            else
            {
                txtClientID.Focus();
                rfvGroupId.Enabled = false;
                revGroupId.Enabled = false;
            }
        }
    }
    /// <summary>
    /// Keeps the numeric mode in the hidden field and selects the Refresh radio only when the value
    /// equals TradingMode.Refresh; every other value selects Stream.
    /// </summary>
    public void SetApplicationMode(int intAppValue)
    {
        hidDefaultLoginMode.Value = intAppValue.ToString();
        if (intAppValue == (int)GenericEnums.TradingMode.Refresh)
        {
            rRefresh.Checked = true;
        }
        else
        {
            rStream.Checked = true;
        }
    }

    public void EnblDeblJSDiv()
    {
        divJSEnabled.Style.Add("display", "block");
        divJSDisabled.Style.Add("display", "none");
    }

    /// <summary>
    /// With APP_MODE_FLAG "OFF" the mode panel is hidden through CSS. Otherwise it is made visible
    /// only for non-mobile devices, and for mobile devices its Visible state is left unchanged.
    /// </summary>
    public void SetLoginThroughODIN()
    {
        if (ConfigManager.APP_MODE_FLAG == "OFF")
        {
            divAppMode.Style.Add("display", "none");
        }
        else
        {
            if (bMobileDevice == false)
                divAppMode.Visible = true;
        }
    }


    /// <summary>
    /// The member id validators are null-checked, but the user id and password validators are
    /// assumed to exist.
    /// </summary>
    public void SetValidationMessages()
    {

        if (rfvGroupId != null)
            rfvGroupId.ErrorMessage = "Please enter Member Id";
        if (revGroupId != null)
            revGroupId.ErrorMessage = "Member Id contains invalid characters";
        rfvClientId.ErrorMessage = "Please enter User Id";
        rfvPassword.ErrorMessage = "Please enter Password";
        revClientId.ErrorMessage = "User Id contains invalid characters";
        revPassword.ErrorMessage = "Password does not match policy.Please check password policy";
    }

    /// <summary>
    /// Shows the proxy panel and turns the proxy format validators on or off to match the checkbox.
    /// The required-field validators for the proxy fields are not changed here.
    /// </summary>
    public void SetProxyFields()
    {
        if (chkUseProxy.Checked)
        {
            divProxy.Style.Add("display", "block");
            revProxyIP.Enabled = true;
            revProxyPort.Enabled = true;

        }
        else
        {
            divProxy.Style.Add("display", "none");
            revProxyIP.Enabled = false;
            revProxyPort.Enabled = false;

        }
    }


    /// <summary>
    /// Returns true only when the back end reports success. The ref parameters are written only
    /// when validation passes or bForceLogin is set; otherwise they keep their incoming values and
    /// false is returned.
    /// </summary>
    public bool AuthenticateUser(ref string logonCode, ref string logonMsg, ref string strUserId, ref string strGroupId, ref bool bLoginThroughOdin, bool bForceLogin)
    {

        User user = null;
        bool bLogin = false;

        try
        {
            string clientID = "";
            string groupID = "";
            string Password = "";
            string clientIPAddress = "";

            bool bTermsandCond = false;
            int intLoginMode = 0;

            // && binds tighter than ||, so a forced login skips every validator check.
            if (rfvClientId.IsValid && rfvPassword.IsValid && revClientId.IsValid && revPassword.IsValid && rfvGroupId.IsValid && revGroupId.IsValid || bForceLogin)
            {
                if (bForceLogin == true)
                {
                    // A forced login reuses the credentials of the user already held in session
                    // instead of the form values.
                    user = SessionManager.GetLoggedinUser;

                    clientID = user.UserId;
                    Password = user.Password;
                    groupID = user.GroupId;
                }
                else
                {
                    // The user id is upper-cased and trimmed, so " ab1 " becomes "AB1". The member
                    // id is upper-cased but not trimmed, and the password is trimmed but keeps its
                    // case.
                    clientID = txtClientID.Value.ToUpper().Trim();

                    if (bXPlazaEnabled == true)
                        groupID = txtGroupID.Value.ToUpper();

                    Password = txtPassword.Value.Trim();
                }

                clientIPAddress = CommonMethods.GetClientIpAddress(Page);
                // The User is always built with mode 0; the real trading mode is chosen below only
                // after a successful logon.
                intLoginMode = 0;
                // Any value other than "ON" or "OFF" leaves bTermsandCond false.
                if (ConfigManager.TERMS_AND_CONDITION_CHECK == "ON")
                {
                    bTermsandCond = true;
                }
                else if (ConfigManager.TERMS_AND_CONDITION_CHECK == "OFF")
                {
                    bTermsandCond = false;
                }

                user = new User(clientID, Password, "", groupID, clientIPAddress, intLoginMode, Session.SessionID, bTermsandCond, false, false, "", false, "", false);

                logonCode = user.AuthCode;
                logonMsg = user.AuthMsg;
                strUserId = clientID;
                // The member id returned to the caller comes from the authenticated user, not from
                // the typed value.
                strGroupId = user.GroupId;

                bLogin = user.IsLogonSuccess;

                if (bLogin)
                {
                    // With FT_RESERVED "0", streaming is granted only when Stream was chosen and
                    // the user may stream, otherwise Refresh. Any other FT_RESERVED value forces
                    // streaming regardless of the radio choice.
                    if (ConfigManager.FT_RESERVED == "0")
                    {
                        if (rStream.Checked)
                        {
                            if (user.StreamingAllowed)
                                user.LoginMode = (int)GenericEnums.TradingMode.Streaming;
                            else
                                user.LoginMode = (int)GenericEnums.TradingMode.Refresh;
                        }
                        else
                        {
                            user.LoginMode = (int)GenericEnums.TradingMode.Refresh;
                        }
                    }
                    else
                    {
                        user.LoginMode = (int)GenericEnums.TradingMode.Streaming;
                    }

                    // The user is put in session only after LoginMode has been set, so the stored
                    // object carries the final mode.
                    SessionManager.AddSession("NetNetUser", user);

                    if (chkRememberMyId.Checked)
                    {
                        // The member id cookie is written only when XPlaza is enabled, with the
                        // same value 15 passed to setCookie as the user id.
                        HttpRequestManager.setCookie("NetNetClientID", clientID, 15);

                        if (bXPlazaEnabled == true)
                            HttpRequestManager.setCookie("NetNetGroupIdCookie", groupID, 15);
                    }

                    // The IP, port and user id are remembered independently of chkUseProxy, and
                    // the proxy password is never put in a cookie.
                    if (chkRememberProxy.Checked)
                    {
                        HttpRequestManager.setCookie("NetNetProxyIP", txtProxyIP.Value, 15);
                        HttpRequestManager.setCookie("NetNetProxyPort", txtProxyPort.Value, 15);
                        HttpRequestManager.setCookie("NetNetProxyUid", txtProxyUid.Value, 15);
                    }
                    if (chkUseProxy.Checked)
                    {
                        bIsProxyEnabled = true;
                        strProxyIP = txtProxyIP.Value;
                        strProxyPort = txtProxyPort.Value;
                        strProxyUid = txtProxyUid.Value;
                        strProxyPwd = txtProxyPwd.Value;
                    }
                }
                else
                {
                    // For password expiring, expired or forced-change codes the user is still
                    // stored in session, although bLogin stays false.
                    if (user.AuthCode == ((int)GenericEnums.AuthErrorCode.PASSWORD_EXPIRING).ToString() || user.AuthCode == ((int)GenericEnums.AuthErrorCode.PASSWORD_EXPIRED).ToString() || user.AuthCode == ((int)GenericEnums.AuthErrorCode.AUTHENTICATION_FAILED_FORCE_CHNG_PWD).ToString())
                    {
                        SessionManager.AddSession("NetNetUser", user);
                    }
                    else if (logonCode == "3"
                          || logonCode == "4")
                    {
                        // For logon codes "3" and "4", a logout request is sent whenever the user
                        // holds a non-empty OCToken.
                        if (user != null)
                        {
                            if (user.OCToken != null && user.OCToken != "")
                            {
                                user.SendLogoutRequest();
                            }
                        }
                    }
                }
            }
            return bLogin;
        }
        catch (Exception ex)
        {
            // Any failure is logged, a logout is sent if a token was already issued, and the
            // exception is then rethrown to the caller.
            ErrorLog.WriteLog("LoginUC.ascx", "AuthenticateUser", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            if (user != null)
            {
                if (user.OCToken != null && user.OCToken != "")
                {
                    user.SendLogoutRequest();
                }
            }
            throw ex;
        }
    }

    /// <summary>
    /// Resets the credentials and selects Refresh mode; proxy fields and checkboxes are left as
    /// they are, and errors are logged, not raised.
    /// </summary>
    public void ClearForm()
    {
        try
        {
            txtClientID.Value = "";
            txtGroupID.Value = "";
            txtPassword.Value = "";
            rRefresh.Checked = true;
            rStream.Checked = false;
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("Login.aspx", "ClearForm()", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Returns the user's force-logout message when SendForceLogoutRequest returns non-zero and an
    /// empty string when it returns zero. Any exception, including a missing session user, yields
    /// the "FL2" message instead.
    /// </summary>
    public string ForceLogout()
    {
        try
        {
            User user = null;

            user = SessionManager.GetLoggedinUser;

            if (user.SendForceLogoutRequest() != 0)
            {
                return user.ForceLogoutMsg;
            }
            else
            {
                return "";
            }
        }
        catch(Exception ex)
        {
            ErrorLog.WriteLog("LoginUC.ascx", "ForceLogout()", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);


            return MsgManager.GetMsgCodeValue("FL2");
        }
    }

    protected void GetProxyCookie(Object sender, EventArgs e)
    {

    }

}
