<%@ Page Language="C#" Inherits="Main_Main" %>
<html>
<body>
<form id="form1" runat="server">
<p>公司：<asp:Label ID="lblCompName" runat="server" /></p>
<p>部门：<asp:Label ID="lblDeptName" runat="server" /></p>
<p>用户：<asp:Label ID="lblUserName" runat="server" /></p>
<p>常用功能：</p>
<asp:Repeater ID="dlPMenu" runat="server">
  <ItemTemplate><a href='<%# Eval("URL") %>'><%# Eval("MenuName") %></a><br /></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
