<%@ Page Language="C#" Inherits="LORVETRO.Login" %>
<%@ Register TagPrefix="uc" TagName="LoginUC" Src="~/login/loginmuc.ascx" %>
<!DOCTYPE html>
<html>
<head><title>Login</title></head>
<body>
    <form id="frmLogin" runat="server">
        <uc:LoginUC ID="LoginUC1" runat="server" />
        <asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" />
        <asp:Button ID="btnForceLogin" runat="server" Text="Force Login" CausesValidation="false" OnClick="btnForceLogin_Click" />
        <asp:Button ID="btnClear" runat="server" Text="Clear" CausesValidation="false" OnClick="btnClear_Click" />
    </form>
</body>
</html>
