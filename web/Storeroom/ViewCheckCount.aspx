<%@ Page Language="C#" Inherits="Storeroom_ViewCheckCount" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>盘点表</title></head>
<body>
<form id="Form1" runat="server">
<h3 align="center"><asp:Label ID="lblTitle" runat="server" /></h3>
<p align="center">[<asp:Label ID="lblGoodsTypeName" runat="server" />]</p>
<table width="100%">
<tr>
  <td>单据编号</td><td><asp:TextBox ID="txBillNO" runat="server" ReadOnly="true" /></td>
  <td>盘点日期</td><td><asp:TextBox ID="txCheckDate" runat="server" ReadOnly="true" /></td>
  <td>盘点期间</td><td><asp:TextBox ID="txBeginDate" runat="server" ReadOnly="true" Width="80" /> 至 <asp:Label ID="txEndDate" runat="server" /></td>
</tr>
<tr>
  <td>仓库</td><td><asp:TextBox ID="txStoreroomName" runat="server" ReadOnly="true" /></td>
  <td>盘点人</td><td><asp:TextBox ID="txCheckEmpName" runat="server" ReadOnly="true" /></td>
  <td>部门</td><td><asp:TextBox ID="txDeptName" runat="server" ReadOnly="true" /></td>
</tr>
<tr>
  <td>制单人</td><td><asp:TextBox ID="txMakeBillEmp" runat="server" ReadOnly="true" /></td>
  <td>库管员</td><td><asp:TextBox ID="txStorer" runat="server" ReadOnly="true" /></td>
  <td>审核人</td><td><asp:TextBox ID="txCheckMan" runat="server" ReadOnly="true" /></td>
</tr>
</table>
<asp:DataGrid ID="dgCheckCount" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Color" HeaderText="颜色" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="CurStoreNums" HeaderText="账面数" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="FactCheckNums" HeaderText="实盘数" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="DisNums" HeaderText="盈亏数" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="DisMoney" HeaderText="盈亏金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</asp:DataGrid>
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
