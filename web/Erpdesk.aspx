<%@ Page Language="C#" Inherits="Erpdesk" %>
<html>
<body>
<form id="form1" runat="server">
<h4>今日生产请求</h4>
<asp:DataGrid ID="dgProc" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="单号" />
    <asp:BoundColumn DataField="RecordTime" HeaderText="日期" />
    <asp:BoundColumn DataField="PNO" HeaderText="计划号" />
    <asp:BoundColumn DataField="CreatTablePerson" HeaderText="制表人" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</asp:DataGrid>
</form>
</body>
</html>
