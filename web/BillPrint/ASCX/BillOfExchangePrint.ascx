<%@ Control Language="C#" Inherits="BillPrint_ASCX_BillOfExchangePrint" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<asp:Label ID="lblCaption" runat="server" />
<p><xi:MouseImage ID="miPreview" runat="server" AlternateText="预览" />
<xi:MouseImage ID="miPrintSetup" runat="server" AlternateText="打印设置" />
<xi:MouseImage ID="miPrint" runat="server" AlternateText="打印" />
<xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" /></p>
<table width="100%">
<tr><td><asp:Image ID="imgLogo" runat="server" AlternateText="" /></td>
  <td align="center"><h3><asp:Label ID="lblTitle" runat="server" /></h3></td>
  <td align="right">No. <asp:Label ID="lbBillNO" runat="server" /><br /><img id="imgBarCard" runat="server" alt="" /></td></tr>
</table>
<table width="100%">
<tr>
  <td>调拨人</td><td><asp:TextBox ID="txExchangeEmpName" runat="server" ReadOnly="true" /></td>
  <td>调出仓库</td><td><asp:TextBox ID="txFromStoreHouseName" runat="server" ReadOnly="true" /></td>
  <td>调入仓库</td><td><asp:TextBox ID="txToStoreHouseName" runat="server" ReadOnly="true" /></td>
</tr><tr>
  <td>审核日期</td><td><asp:TextBox ID="txCheckDate" runat="server" ReadOnly="true" /></td>
</tr>
</table>
<asp:DataGrid ID="DgBillList" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Color" HeaderText="颜色" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="CurStoreNums" HeaderText="调出库存" />
    <asp:BoundColumn DataField="Nums" HeaderText="数量" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" />
    <asp:BoundColumn DataField="SubMoney" HeaderText="金额" />
    <asp:BoundColumn DataField="BatchNO" HeaderText="批号" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</asp:DataGrid>
<p>制单人：<asp:TextBox ID="txMakeBillEmp" runat="server" ReadOnly="true" Width="80" />　审核人：<asp:TextBox ID="txCheckMan" runat="server" ReadOnly="true" Width="80" />　库管员：<asp:TextBox ID="txStorer" runat="server" ReadOnly="true" Width="80" />　</p>
