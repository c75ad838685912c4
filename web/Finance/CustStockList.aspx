<%@ Page Language="C#" Inherits="Finance_CustStockList" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="dp" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>供应商应付结算</title><script src="../js/common.js"></script>
<script type="text/javascript">
// 结算单的调整项目：EditCheck.aspx?EndID=结算单&SaveID=供应商，关闭后列出该结算单的调整明细
function adjust(esID) {
  fnOpenModWin('../js/modalWin.htm?page=../Finance/EditCheck.aspx?EndID=' + esID + '&SaveID=' + document.getElementById('tbID').value, 'ServoceMod');
  document.getElementById('R').value = esID; document.forms[0].submit();
}
</script></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="tbID" runat="server" style="display:none" />
<asp:TextBox ID="R" runat="server" style="display:none" />
<asp:TextBox ID="PG" runat="server" style="display:none" />
<table width="100%">
  <tr><td><b>供应商应付结算</b>　供应商：<asp:TextBox ID="tbCustName" runat="server" ReadOnly="true" Width="200" /></td></tr>
  <tr><td>
    单号 <asp:TextBox ID="tbGetCoding" runat="server" Width="100" />
    上次结算 <dp:DatePicker ID="dpStartDate" runat="server" />
    结算截止 <dp:DatePicker ID="dpEndDate" runat="server" />
    <asp:ImageButton ID="imbSearch" runat="server" AlternateText="查询" />
    <asp:Button ID="btnTotalEnd" runat="server" Text="结算" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr><td>本期已审核采购单：
    <asp:DataGrid ID="dgSell" runat="server" AutoGenerateColumns="false" DataKeyField="BillOfBuyID" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="BillNO" HeaderText="单号" />
        <asp:BoundColumn DataField="WriteTime" HeaderText="开单日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="CountAllMoney" HeaderText="应付金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="PayMoney" HeaderText="已付金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="NoPayMoney" HeaderText="未付金额" DataFormatString="{0:0.00}" />
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="anpGet" runat="server" />
  </td></tr>
  <tr><td>结算记录：
    <asp:DataGrid ID="dgEndList" runat="server" AutoGenerateColumns="false" DataKeyField="EsID" Width="100%">
      <Columns>
        <asp:ButtonColumn CommandName="Select" Text="调整明细" HeaderText="" />
        <asp:TemplateColumn HeaderText="调整"><ItemTemplate><a href="javascript:void(0)" onclick="adjust(<%# DataBinder.Eval(Container.DataItem, "EsID") %>);return false;">调整</a></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="EsNO" HeaderText="结算单号" />
        <asp:BoundColumn DataField="StartMoney" HeaderText="期初余额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="FrontMoney" HeaderText="本期发生" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="FrontHaveMoney" HeaderText="本期应付" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="FrontPayMoney" HeaderText="本期实付" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="EndMoney" HeaderText="期末余额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="EndTime" HeaderText="结算截止" DataFormatString="{0:yyyy-MM-dd}" />
      </Columns>
    </asp:DataGrid>
  </td></tr>
  <tr><td>调整明细：
    <asp:DataGrid ID="dgPayList" runat="server" AutoGenerateColumns="false" Width="100%">
      <Columns>
        <asp:TemplateColumn HeaderText="类型"><ItemTemplate><%# PayType(Convert.ToInt32(DataBinder.Eval(Container.DataItem, "Type"))) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="PayMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="PayTime" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="Memo" HeaderText="备注" />
      </Columns>
    </asp:DataGrid>
  </td></tr>
</table>
</form>
</body>
</html>
