/*
 * End-to-end tests of the login page over HTTP. The Site fixture starts the site with start.sh
 * once per test class and waits until Login.aspx answers. Each Browser is a separate visitor whose
 * cookie container carries the session and remembered values between requests. Post rebuilds a
 * form from the hidden fields of the last page plus the named fields, so the calls within one test
 * depend on their order.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// Starts the site as the README does (./start.sh) and drives Login.aspx over HTTP as a browser would.
public class Site : IDisposable
{
    public const string Url = "http://127.0.0.1:8080/Login.aspx";
    private readonly Process process;

    public Site()
    {
        // Four levels up from an output folder such as tests/bin/Debug/net8.0/ is the folder above
        // tests, where start.sh is run.
        string root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        ProcessStartInfo start = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = root, RedirectStandardOutput = true, RedirectStandardError = true };
        process = Process.Start(start)!;
        // Reading both redirected streams keeps the child's pipes from filling up, which would
        // otherwise block the script's output.
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        using HttpClient client = new HttpClient();
        // Polls once a second. Connection errors are swallowed only while the four-minute deadline
        // has not passed and start.sh is still running; after that the exception escapes and the
        // fixture fails. A non-success status does not throw and just leads to another try.
        for (DateTime until = DateTime.Now.AddMinutes(4); ; Thread.Sleep(1000))
        {
            try
            {
                if (client.GetAsync(Url).Result.IsSuccessStatusCode)
                    return;
            }
            catch (Exception) when (DateTime.Now < until && !process.HasExited)
            {
            }
        }
    }

    public void Dispose()
    {
        // Kill(true) ends the whole process tree, not just bash, so processes started by the
        // script stop too.
        process.Kill(true);
    }
}

public class Browser
{
    /// <summary>
    /// Each Browser has its own CookieContainer, so it keeps its session and remembered-value
    /// cookies across its own requests and shares none with other Browsers.
    /// </summary>
    private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public string Page = "";

    public string Message
    {
        // Gives the text of the first span whose id ends in lblLogonMsg, or "" when there is none
        // or the text spans lines, since . does not match newlines here.
        get { return Regex.Match(Page, "lblLogonMsg\">(.*?)</span>").Groups[1].Value; }
    }

    public string Value(string id)
    {
        // For example, Value("txtClientID") on id="LoginUC1_txtClientID" ... value="DEMO" gives
        // DEMO. The id must come before value in the tag, and "" means no match.
        return Regex.Match(Page, "LoginUC1_" + id + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
    }

    public Browser()
    {
        // Starts with a GET so Page holds a form with its hidden state before any Post.
        Get();
    }

    public void Get()
    {
        Page = client.GetStringAsync(Site.Url).Result;
    }

    public void Post(string button, params string[] fields)
    {
        // Carries every hidden input of the last page, such as view state and event validation,
        // when name comes before value in the tag. Values are HTML-decoded because
        // FormUrlEncodedContent encodes them again. Visible inputs are not carried over.
        Dictionary<string, string> form = Regex.Matches(Page, "<input (?=[^>]*type=\"hidden\")[^>]*name=\"([^\"]+)\"[^>]*value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        // Posting the button's name is what makes the page raise that button's click; for example,
        // btnLogin runs btnLogin_Click.
        form[button] = "";
        // A name=value field posts as given, split at the first = (text after a second = is
        // dropped). A bare name is a checkbox under LoginUC1$ set to "on", e.g. chkUseProxy. Later
        // entries overwrite earlier ones with the same name.
        foreach (string field in fields)
            form[field.Contains('=') ? field.Split('=')[0] : "LoginUC1$" + field] = field.Contains('=') ? field.Split('=')[1] : "on";
        // Page is replaced by whatever body comes back, error pages included.
        Page = client.PostAsync(Site.Url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
    }

    public void Login(string userId, params string[] fields)
    {
        // Defaults to member FT01 and password demo123. Extra fields come after them, so a passed
        // LoginUC1$txtPassword overrides the default.
        Post("btnLogin", new[] { "LoginUC1$txtGroupID=FT01", "LoginUC1$txtClientID=" + userId, "LoginUC1$txtPassword=demo123" }.Concat(fields).ToArray());
    }
}

public class LoginTests : IClassFixture<Site>
{
    private static readonly string[] Proxy = { "LoginUC1$txtProxyIP=127.0.0.1", "LoginUC1$txtProxyPort=3128" };

    [Fact]
    public void FormShowsCaptionsMemberIdAndDefaultMode()
    {
        // A first GET shows every caption, with Refresh checked, the proxy block hidden and the
        // JavaScript block shown.
        string page = new Browser().Page;
        foreach (string caption in new[] { "Member Id", "User Id", "Password", "Use Virtual Keyboard", "Remember my User Id", "Use Proxy", "Application Mode" })
            Assert.Contains(caption, page);
        Assert.Matches("id=\"LoginUC1_rRefresh\"[^>]*checked", page);
        Assert.Contains("<div id=\"divProxy\" style=\"display:none;\">", page);
        Assert.Contains("<div id=\"LoginUC1_divJSEnabled\" style=\"display:block;\">", page);
    }

    [Fact]
    public void LoginKeepsStreamingOnlyWhenAllowed()
    {
        // demo is posted in lower case, but the expected message says DEMO. REFRESH also asks for
        // streaming, yet its expected message says Refresh mode, so the mode shown depends on the
        // account and not only on the radio button.
        Browser browser = new Browser();
        browser.Login("demo", "appmode=rStream");
        Assert.Equal("DEMO of member FT01 is logged in, Streaming mode", browser.Message);
        browser.Login("REFRESH", "appmode=rStream");
        Assert.Equal("REFRESH of member FT01 is logged in, Refresh mode", browser.Message);
    }

    [Fact]
    public void RefusedLoginGivesValidationOrServerMessage()
    {
        // Format errors appear as validator list items with an empty logon message. A wrong
        // password and an expired account show the server's text, and force login after that
        // refusal shows the same text again.
        Browser browser = new Browser();
        browser.Login("");
        Assert.Contains("<li>Please enter User Id</li>", browser.Page);
        browser.Login("DE-MO", "LoginUC1$txtPassword=12");
        Assert.Contains("<li>User Id contains invalid characters</li>", browser.Page);
        Assert.Contains("<li>Password does not match policy.Please check password policy</li>", browser.Page);
        Assert.Equal("", browser.Message);
        browser.Login("DEMO", "LoginUC1$txtPassword=wrong123");
        Assert.Equal("Invalid User Id or Password", browser.Message);
        browser.Login("EXPIRED");
        Assert.Equal("Your password has expired. Please change it", browser.Message);
        browser.Post("btnForceLogin");
        Assert.Equal("Your password has expired. Please change it", browser.Message);
    }

    [Fact]
    public void RememberFillsTheFormOnTheNextVisit()
    {
        // With both remember boxes ticked, a later plain GET from the same cookie container
        // refills the user id, member id and proxy fields.
        Browser browser = new Browser();
        browser.Login("DEMO", Proxy.Append("chkRememberMyId").Append("chkRememberProxy").ToArray());
        browser.Get();
        Assert.Equal("DEMO FT01 127.0.0.1 3128", string.Join(" ", browser.Value("txtClientID"), browser.Value("txtGroupID"), browser.Value("txtProxyIP"), browser.Value("txtProxyPort")));
    }

    [Fact]
    public void ProxyInUseIsShownAfterLogin()
    {
        Browser browser = new Browser();
        browser.Login("DEMO", Proxy.Append("chkUseProxy").ToArray());
        Assert.Equal("DEMO of member FT01 is logged in, Refresh mode, through proxy 127.0.0.1:3128", browser.Message);
        Assert.Contains("<div id=\"divProxy\" style=\"display:block;\">", browser.Page);
    }

    [Fact]
    public void ForceLoginNeedsASessionUserThenLogsInAgain()
    {
        // Force login before any logon gives a failure message. After a logon in the same session
        // it logs in again, here in Streaming mode.
        Browser browser = new Browser();
        browser.Post("btnForceLogin");
        Assert.Equal("Force logout failed. Please try again later.", browser.Message);
        browser.Login("DEMO");
        browser.Post("btnForceLogin", "appmode=rStream");
        Assert.Equal("DEMO of member FT01 is logged in, Streaming mode", browser.Message);
    }

    [Fact]
    public void ClearEmptiesTheFieldsAndSetsRefresh()
    {
        // Clear takes precedence over the posted values: both text boxes come back empty and
        // Refresh is checked even though rStream was posted.
        Browser browser = new Browser();
        browser.Post("btnClear", "LoginUC1$txtGroupID=FT01", "LoginUC1$txtClientID=DEMO", "appmode=rStream");
        Assert.Equal("", browser.Value("txtGroupID") + browser.Value("txtClientID"));
        Assert.Matches("id=\"LoginUC1_rRefresh\"[^>]*checked", browser.Page);
        Assert.DoesNotMatch("id=\"LoginUC1_rStream\"[^>]*checked", browser.Page);
    }
}
