<%@ Page Language="C#" Inherits="Config_Company" AutoEventWireup="false" %>
<html>
<head><title>公司列表</title></head>
<body>
<form id="form1" method="post" runat="server">
<table width="100%">
  <tr><td><b>公司列表</b></td></tr>
  <tr><td><asp:ImageButton ID="Butdel" runat="server" AlternateText="删除" OnClientClick="return confirm('确定要删除吗？');" /></td></tr>
  <tr><td>
    <asp:DataGrid ID="Dgcompany" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
  </td></tr>
</table>
</form>
</body>
</html>
