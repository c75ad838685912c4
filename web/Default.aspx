<%@ Page Language="C#" Inherits="_Default" %>
<html>
<head><title>贝尔达多 ERP 登录</title></head>
<body>
<form id="form1" runat="server">
<table align="center" style="margin-top:120px">
  <tr><td colspan="2"><h3>贝尔达多 ERP</h3></td></tr>
  <tr><td>账号：</td><td><asp:TextBox ID="txAccount" runat="server" /></td></tr>
  <tr><td>密码：</td><td><asp:TextBox ID="txPwd" runat="server" TextMode="Password" /></td></tr>
  <tr><td>验证码：</td><td><asp:TextBox ID="txDynamicCode" runat="server" Width="60" /> <asp:Label ID="lblDynamicCode" runat="server" /></td></tr>
  <tr><td></td><td><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /></td></tr>
  <tr><td colspan="2"><asp:Label ID="lblExpires" runat="server" Visible="false" Text="本软件为试用版，试用期至2019年8月1日。" /></td></tr>
</table>
</form>
</body>
</html>
