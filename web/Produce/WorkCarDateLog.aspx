<%@ Page Language="C#" Inherits="Produce_WorkCarDateLog" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>车间班级记事</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table>
<tr><td>员工编号</td><td><asp:TextBox ID="txEmpNo" runat="server" /></td></tr>
<tr><td>提醒日期</td><td><asp:TextBox ID="txCallDate" runat="server" onfocus="Cal_dropdown(this)" /></td></tr>
<tr><td>内容</td><td><asp:TextBox ID="txReadme" runat="server" TextMode="MultiLine" Rows="4" Columns="40" /></td></tr>
</table>
<asp:ImageButton ID="SaveImageButton" runat="server" AlternateText="保存" />
<input type="button" value="关闭" onclick="window.close()" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="5">
  <Columns>
    <asp:BoundColumn DataField="EmpNo" HeaderText="员工编号" />
    <asp:BoundColumn DataField="DayID" Visible="false" />
    <asp:BoundColumn DataField="CallDate" HeaderText="提醒日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="Readme" HeaderText="内容" />
    <asp:ButtonColumn CommandName="Delete" Text="删除" ButtonType="PushButton" />
  </Columns>
</kc:kDataGrid>
</form>
</body>
</html>
