<%@ Page Language="C#" Inherits="Customer_EmpSearch" %>
<%@ Register TagPrefix="uc" TagName="TreeView" Src="~/Config/TreeView.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>选择员工</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<table width="100%">
<tr>
  <td valign="top" width="200">
    公司<br /><uc:TreeView ID="TreeView1" runat="server" />
    <asp:Label ID="Label1" runat="server" /><br /><uc:TreeView ID="TreeView2" runat="server" />
  </td>
  <td valign="top">
    <asp:Label ID="lbComName" runat="server" /> <asp:Label ID="lbEmpName" runat="server" />
    <span style="display:none"><asp:TextBox ID="lbComID" runat="server" Text="0" /><asp:TextBox ID="lbEmpID" runat="server" Text="0" /><asp:TextBox ID="PG" runat="server" /></span><br />
    类型 <asp:DropDownList ID="ddlType" runat="server">
      <asp:ListItem Value="" Text="不限" /><asp:ListItem Value="0" Text="一般" /><asp:ListItem Value="1" Text="业务员" />
    </asp:DropDownList>
    姓名 <asp:TextBox ID="tbEmpName" runat="server" Width="90" />
    <asp:ImageButton ID="bnSerach" runat="server" AlternateText="查询" />
    <asp:DataGrid ID="MyDg" runat="server" AutoGenerateColumns="false" DataKeyField="EmpID" Width="100%">
      <Columns>
        <asp:TemplateColumn HeaderText="多选" Visible="false"><ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "EmpID") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="radio" name="radID" onclick='<%# aaa(Convert.ToInt32(DataBinder.Eval(Container.DataItem, "EmpID"))) %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="EmpNO" HeaderText="编号" />
        <asp:BoundColumn DataField="EmpName" HeaderText="姓名" />
        <asp:BoundColumn DataField="DeptName" HeaderText="部门" />
        <asp:BoundColumn DataField="CompName" HeaderText="公司" />
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="AspNetPager1" runat="server" />
    <xi:MouseImage ID="ibSure" runat="server" AlternateText="确定" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td>
</tr>
</table>
</form>
</body>
</html>
