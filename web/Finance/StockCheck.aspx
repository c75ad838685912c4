<%@ Page Language="C#" Inherits="Finance_StockCheck" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="dp" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>未付清采购单</title><script src="../js/common.js"></script>
<script type="text/javascript">
// 采购单的付款记录：CheckList.aspx?ID=采购单，关闭后按当前页重新读取
function payList(id) {
  fnOpenModWinM('../js/modalWin.htm?page=../Finance/CheckList.aspx?ID=' + id, 'ServoceMod');
  document.getElementById('PG').value = 'ok'; document.forms[0].submit();
}
</script></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="PG" runat="server" style="display:none" />
<table width="100%">
  <tr><td><b>未付清采购单</b></td></tr>
  <tr><td>
    单号 <asp:TextBox ID="tbGetCoding" runat="server" Width="90" />
    供应商编号 <asp:TextBox ID="tbCustCoding" runat="server" Width="80" />
    供应商名称 <asp:TextBox ID="tbCustName" runat="server" Width="110" />
    开单日期 <dp:DatePicker ID="dpStartDate" runat="server" /> 至 <dp:DatePicker ID="dpEndDate" runat="server" />
    <asp:ImageButton ID="imbSearch" runat="server" AlternateText="查询" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr><td>
    <asp:DataGrid ID="dgSell" runat="server" AutoGenerateColumns="false" DataKeyField="BillOfBuyID" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="BillNO" HeaderText="单号" />
        <asp:BoundColumn DataField="CustNO" HeaderText="供应商编号" />
        <asp:BoundColumn DataField="CustomerName" HeaderText="供应商" />
        <asp:BoundColumn DataField="WriteTime" HeaderText="开单日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="CountAllMoney" HeaderText="应付金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="PayMoney" HeaderText="已付金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="NoPayMoney" HeaderText="未付金额" DataFormatString="{0:0.00}" />
        <asp:TemplateColumn HeaderText="添加操作"><ItemTemplate><a href="javascript:void(0)" onclick="payList(<%# DataBinder.Eval(Container.DataItem, "BillOfBuyID") %>);return false;">付款</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="anpGet" runat="server" />
  </td></tr>
</table>
</form>
</body>
</html>
