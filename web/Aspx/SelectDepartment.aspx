<%@ Page Language="C#" Inherits="Aspx_SelectDepartment" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>选择部门</title><base target="_self" /><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<table width="100%">
<tr>
  <td valign="top" width="160"><ie:TreeView ID="TreeView1" runat="server" /></td>
  <td valign="top">
    编号 <asp:TextBox ID="txDepNo" runat="server" Width="90" />
    名称 <asp:TextBox ID="txDepName" runat="server" Width="90" />
    <asp:ImageButton ID="BtnSerch" runat="server" AlternateText="查询" />
    <kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
      <Columns>
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:Label ID="lblchoice" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="DeptID" Visible="false" />
        <asp:BoundColumn DataField="DeptNO" HeaderText="部门编号" />
        <asp:BoundColumn DataField="DeptName" HeaderText="部门名称" />
      </Columns>
    </kc:kDataGrid>
    <kc:kProcPage ID="KProcPage1" runat="server" />
    <asp:ImageButton ID="btnOk" runat="server" AlternateText="确定" />
    <input type="button" value="关闭" onclick="window.close();" />
  </td>
</tr>
</table>
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="200" />
</form>
</body>
</html>
