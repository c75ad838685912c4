<%@ Page Language="C#" Inherits="Humanres_EmployeeViewPrint" %>
<%@ Register TagPrefix="ix" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>员工档案</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%">
  <tr><td align="center"><b><asp:Label ID="labSheetName" runat="server" /></b></td></tr>
  <tr><td><asp:Label ID="lblCompanyName" runat="server" Text="公司：" /> <asp:Label ID="lblPhone" runat="server" /> <asp:Label ID="lblPrintTime" runat="server" Text="打印时间：" /></td></tr>
  <tr><td>
    <ix:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%" PageSize="15">
      <Columns>
        <asp:BoundColumn DataField="EmpNO" HeaderText="工号" />
        <asp:BoundColumn DataField="EmpName" HeaderText="姓名" />
        <asp:BoundColumn DataField="Sex" HeaderText="性别" />
        <asp:BoundColumn DataField="Birthday" HeaderText="生日" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="Pocility" HeaderText="政治面貌" />
        <asp:BoundColumn DataField="GraduateSchool" HeaderText="毕业学校" />
        <asp:BoundColumn DataField="Mobile" HeaderText="手机" />
        <asp:BoundColumn DataField="Address" HeaderText="地址" />
        <asp:BoundColumn DataField="HomeTel" HeaderText="家庭电话" />
        <asp:BoundColumn DataField="BaseWages" HeaderText="基本工资" />
      </Columns>
    </ix:kDataGrid>
  </td></tr>
  <tr><td><input type="button" value="打印" onclick="window.print();" /></td></tr>
</table>
</form>
</body>
</html>
