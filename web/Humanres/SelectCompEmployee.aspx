<%@ Page Language="C#" Inherits="Humanres_SelectCompEmployee" %>
<%@ Register TagPrefix="ix" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>选择员工</title>
<base target="_self" />
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<ix:kPopupWin ID="KPopupWin1" runat="server" />
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txTemp2" runat="server" />
<table width="100%">
<tr>
  <td valign="top" width="160">部门<br /><ie:TreeView ID="TreeView1" runat="server" /></td>
  <td valign="top">
    工号 <asp:TextBox ID="txNO" runat="server" Width="80" />
    姓名 <asp:TextBox ID="txEName" runat="server" Width="80" />
    <asp:ImageButton ID="BtnSerch" runat="server" AlternateText="查询" />
    <ix:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
      <Columns>
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:Label ID="lblchoice" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="EmpID" HeaderText="ID" />
        <asp:BoundColumn DataField="EmpNO" HeaderText="工号" />
        <asp:BoundColumn DataField="EmpName" HeaderText="姓名" />
        <asp:BoundColumn DataField="Sex" HeaderText="性别" />
        <asp:BoundColumn DataField="Birthday" HeaderText="生日" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="Mobile" HeaderText="手机" />
        <asp:BoundColumn DataField="Posts" HeaderText="岗位" />
        <asp:BoundColumn DataField="TypeID" HeaderText="类别ID" Visible="false" />
        <asp:BoundColumn DataField="Job" HeaderText="职务" />
        <asp:BoundColumn DataField="IdentyNum" HeaderText="身份证" />
        <asp:BoundColumn DataField="Address" HeaderText="地址" />
        <asp:BoundColumn DataField="HomeTel" HeaderText="家庭电话" />
        <asp:BoundColumn DataField="JoinDate" HeaderText="入职日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="DeptID" HeaderText="部门ID" Visible="false" />
        <asp:TemplateColumn HeaderText="员工类别"><ItemTemplate><asp:DropDownList ID="ddlEmpType" runat="server" Enabled="false" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </ix:kDataGrid>
    <ix:kProcPage ID="KProcPage1" runat="server" />
    <asp:Panel ID="SelectPanel" runat="server" Visible="false">
      <input type="checkbox" onclick="var c=document.getElementsByName('chkID');for(var i=0;i<c.length;i++)c[i].checked=this.checked;" />全选
    </asp:Panel>
    <asp:ImageButton ID="btnOk" runat="server" AlternateText="确定" />
    <input type="button" value="关闭" onclick="window.close();" />
  </td>
</tr>
</table>
</form>
</body>
</html>
