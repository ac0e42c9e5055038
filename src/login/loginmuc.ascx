<%@ Control Language="C#" Inherits="LoginUC" %>
<%@ Register TagPrefix="ft" Namespace="FTWebControl" Assembly="LORVETRO" %>
<div id="divJSEnabled" runat="server" style="display:none">
    <ft:FTWebLabel ID="lblLogonMsg" runat="server" />
    <asp:ValidationSummary ID="LoginValidationSummary" runat="server" />
    <% if (bXPlazaEnabled) { %>
    <div><ft:FTWebLiteral ID="FTWebLiteral13" runat="server" Text="Member Id" />
        <input type="text" id="txtGroupID" runat="server" maxlength="10" />
        <ft:FTWebRequiredFieldValidator ID="rfvGroupId" runat="server" ControlToValidate="txtGroupID" Display="None" />
        <ft:FTWebRegularExpressionValidator ID="revGroupId" runat="server" ControlToValidate="txtGroupID" ValidationExpression="^[a-zA-Z0-9]+$" Display="None" /></div>
    <% } %>
    <div><span id="clientid" runat="server"><ft:FTWebLiteral ID="FTWebLiteral1" runat="server" Text="User Id" /></span>
        <input type="text" id="txtClientID" runat="server" maxlength="20" />
        <ft:FTWebRequiredFieldValidator ID="rfvClientId" runat="server" ControlToValidate="txtClientID" Display="None" />
        <ft:FTWebRegularExpressionValidator ID="revClientId" runat="server" ControlToValidate="txtClientID" ValidationExpression="^[a-zA-Z0-9]+$" Display="None" /></div>
    <div><span id="password" runat="server"><ft:FTWebLiteral ID="FTWebLiteral2" runat="server" Text="Password" /></span>
        <input type="password" id="txtPassword" runat="server" maxlength="20" />
        <ft:FTWebRequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="txtPassword" Display="None" />
        <ft:FTWebRegularExpressionValidator ID="revPassword" runat="server" ControlToValidate="txtPassword" ValidationExpression="^\S{6,20}$" Display="None" /></div>
    <% if (bVirtualKB) { %>
    <div><input type="checkbox" id="chkUseVK" runat="server" /><%= useVKCaption %></div>
    <% } %>
    <div><input type="checkbox" id="chkRememberMyId" runat="server" /><%= rememberidCaption %></div>
    <div id="divNr" runat="server"><input type="checkbox" id="chkUseProxy" runat="server" onclick="document.getElementById('divProxy').style.display = this.checked ? 'block' : 'none';" />
        <ft:FTWebLiteral ID="FTWebLiteral3" runat="server" Text="Use Proxy" /></div>
    <div id="divProxy" runat="server" ClientIDMode="Static">
        <div><ft:FTWebLabel ID="proxyIp" runat="server" Text="Proxy IP" /><input type="text" id="txtProxyIP" runat="server" />
            <ft:FTWebRequiredFieldValidator ID="rfvProxyIP" runat="server" ControlToValidate="txtProxyIP" ErrorMessage="Please enter Proxy IP" Enabled="false" Display="None" />
            <ft:FTWebRegularExpressionValidator ID="revProxyIP" runat="server" ControlToValidate="txtProxyIP" ValidationExpression="^\d{1,3}(\.\d{1,3}){3}$" ErrorMessage="Proxy IP is not valid" Enabled="false" Display="None" /></div>
        <div><ft:FTWebLabel ID="proxyPort" runat="server" Text="Proxy Port" /><input type="text" id="txtProxyPort" runat="server" />
            <ft:FTWebRequiredFieldValidator ID="rfvProxyPort" runat="server" ControlToValidate="txtProxyPort" ErrorMessage="Please enter Proxy Port" Enabled="false" Display="None" />
            <ft:FTWebRegularExpressionValidator ID="revProxyPort" runat="server" ControlToValidate="txtProxyPort" ValidationExpression="^\d+$" ErrorMessage="Proxy Port is not valid" Enabled="false" Display="None" /></div>
        <div><ft:FTWebLabel ID="proxyUid" runat="server" Text="Proxy User Id" /><input type="text" id="txtProxyUid" runat="server" /></div>
        <div><ft:FTWebLabel ID="proxyPwd" runat="server" Text="Proxy Password" /><input type="text" id="txtProxyPwd" runat="server" /></div>
        <div><input type="checkbox" id="chkRememberProxy" runat="server" /><ft:FTWebLiteral ID="rememberme" runat="server" Text="Remember proxy" /></div>
    </div>
    <input type="hidden" id="hidDefaultLoginMode" runat="server" />
    <div id="divAppMode" runat="server" visible="false"><%= appmodeCaption %>
        <input type="radio" id="rRefresh" name="appmode" runat="server" /><%= refreshCaption %>
        <input type="radio" id="rStream" name="appmode" runat="server" /><%= _streamCaption %></div>
</div>
<div id="divJSDisabled" runat="server">Please enable JavaScript in your browser to log in.</div>
