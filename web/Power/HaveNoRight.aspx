<%@ Page Language="C#" Inherits="Power_HaveNoRight" %>
<html>
<body>
<form id="Form1" runat="server">
<asp:Panel ID="Panel1" runat="server" Visible="false">
  <asp:Label ID="lblNoLogon" runat="server" Text="您还没有登录或登录已过期，请重新登录。" /> <a href="../Default.aspx" target="_top">登录</a>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="false">
  您没有 <asp:Label ID="lblPModelName" runat="server" /> - <asp:Label ID="lblModelName" runat="server" /> 的
  <asp:Label ID="lblOperator" runat="server" /> 权限。
</asp:Panel>
</form>
</body>
</html>
