<%@ Control Language="C#" Inherits="BillPrint_ASCX_CalSellProductOfSellerPrint" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<div class="noprint">
  <asp:Label ID="lblCaption" runat="server" />
  <xi:MouseImage ID="miPreview" runat="server" AlternateText="打印预览" />
  <xi:MouseImage ID="miPrintSetup" runat="server" AlternateText="打印设置" />
  <xi:MouseImage ID="miPrint" runat="server" AlternateText="打印" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</div>
<table width="100%">
<tr><td width="120"><asp:Image ID="imgLogo" runat="server" AlternateText="logo" /></td>
    <td align="center"><h2><asp:Label ID="lblTitle" runat="server" Text="业务员销售统计" /></h2></td>
    <td width="200" align="right"></td></tr>
</table>
<p>日期：<asp:Label ID="txStartDate" runat="server" /> 至 <asp:Label ID="txEndDate" runat="server" /> 客户：<asp:Label ID="txCsrName" runat="server" /> 业务员：<asp:Label ID="txSellerName" runat="server" /></p>
<asp:DataGrid ID="dgProOfSell" runat="server" AutoGenerateColumns="false" Width="100%" BorderWidth="1">
  <Columns>
    <asp:BoundColumn DataField="EmpNo" HeaderText="员工编号" />
    <asp:BoundColumn DataField="EmpName" HeaderText="业务员" />
    <asp:BoundColumn DataField="DeptName" HeaderText="部门" />
    <asp:BoundColumn DataField="SellNums" HeaderText="销售数量" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="SellMoney" HeaderText="销售金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="SellShare" HeaderText="占总额%" DataFormatString="{0:0.00}%" />
  </Columns>
</asp:DataGrid>
