<%@ Page Language="C#" Inherits="Finance_selllist" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="dp" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>销售单收款</title><script src="../js/common.js"></script>
<script type="text/javascript">
// 销售单的收款记录：SelectSellPay.aspx?billofsellid=销售单，关闭后重新读取
function payList(id) {
  fnOpenModWinM('../js/modalWin.htm?page=../Finance/SelectSellPay.aspx?billofsellid=' + id, 'ServoceMod');
  document.getElementById('PG').value = 'ok'; document.forms[0].submit();
}
</script></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="PG" runat="server" style="display:none" />
<asp:TextBox ID="SellID" runat="server" style="display:none" />
<table width="100%">
  <tr><td><b>销售单收款</b></td></tr>
  <tr><td>
    单号 <asp:TextBox ID="tbGetCoding" runat="server" Width="90" />
    客户 <asp:TextBox ID="txCusName" runat="server" Width="110" />
    开单日期 <dp:DatePicker ID="dpStartDate" runat="server" /> 至 <dp:DatePicker ID="dpEndDate" runat="server" />
    <asp:ImageButton ID="imbSearch" runat="server" AlternateText="查询" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr><td>
    <asp:DataGrid ID="dgSell" runat="server" AutoGenerateColumns="false" DataKeyField="BillOfSellID" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="BillNO" HeaderText="单号" />
        <asp:BoundColumn DataField="CustNO" HeaderText="客户编号" />
        <asp:BoundColumn DataField="CustomerName" HeaderText="客户" />
        <asp:BoundColumn DataField="MakeBillDate" HeaderText="开单日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="CountAllMoney" HeaderText="应收金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="PayMoney" HeaderText="已收金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="NoPayMoney" HeaderText="未收金额" DataFormatString="{0:0.00}" />
        <asp:TemplateColumn HeaderText="添加操作"><ItemTemplate><a href="javascript:void(0)" onclick="payList(<%# DataBinder.Eval(Container.DataItem, "BillOfSellID") %>);return false;">收款</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="anpGet" runat="server" />
  </td></tr>
</table>
</form>
</body>
</html>
