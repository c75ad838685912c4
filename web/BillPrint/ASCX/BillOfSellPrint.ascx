<%@ Control Language="C#" Inherits="BillPrint_ASCX_BillOfSellPrint" %>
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
    <td align="center"><h2><asp:Label ID="lblTitle" runat="server" Text="销售单" /></h2></td>
    <td width="200" align="right"><asp:Label ID="lblOrderNo" runat="server" /><br /><img id="imgBarCard" runat="server" alt="" /></td></tr>
</table>
<div class="noprint"><input type="radio" name="PrintAddress" value="0" checked="checked" onclick="document.getElementById('DivAddress').style.display='none'" />不打印地址 <input type="radio" name="PrintAddress" value="1" onclick="document.getElementById('DivAddress').style.display=''" />打印地址</div>
<table width="100%"><tr><td>客户：<asp:TextBox ID="txCustomerName" runat="server" BorderWidth="0" /></td><td>日期：<asp:TextBox ID="txSellDate" runat="server" BorderWidth="0" /></td><td><asp:TextBox ID="TextBox1" runat="server" BorderWidth="0" /></td></tr></table>
<div id="DivAddress" style="display:none">地址：<asp:TextBox ID="txAddress" runat="server" BorderWidth="0" /></div>
<asp:DataGrid ID="dgList" runat="server" AutoGenerateColumns="false" Width="100%" BorderWidth="1">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="Color" HeaderText="颜色" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="Nums" HeaderText="数量" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="SubMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="Rate" HeaderText="折扣" />
    <asp:BoundColumn DataField="FactMoney" HeaderText="实收金额" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</asp:DataGrid>
<p>合计（大写）：<asp:Label ID="lblCapTotal" runat="server" /></p>
<p>备注：<asp:Label ID="lblMemo" runat="server" /></p>
<p>仓管员：<asp:Label ID="lblStoreMan" runat="server" /> 业务员：<asp:Label ID="lblSeller" runat="server" /> 制单人：<asp:Label ID="lblWriteMan" runat="server" /></p>
