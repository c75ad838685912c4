<%@ Page Language="C#" Inherits="Finance_SellReport" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="dp" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>回款统计</title><script src="../js/common.js"></script>
<script type="text/javascript">
function ReportPrint(id) { fnOpenModWinM('ReportPrint.aspx?ReportID=' + id, ''); }
</script></head>
<body>
<form id="Form1" runat="server">
<table width="100%">
  <tr><td><b>回款统计</b></td></tr>
  <tr><td>
    业务员编号 <asp:TextBox ID="tbEmpID" runat="server" Width="50" />
    地区编号 <asp:TextBox ID="tbAreaID" runat="server" Width="50" />
    收款日期 <dp:DatePicker ID="dpStartDate" runat="server" /> 至 <dp:DatePicker ID="dpEndDate" runat="server" />
    <asp:ImageButton ID="bnSerach" runat="server" AlternateText="统计" />
    <img id="btnPrint" runat="server" alt="打印" visible="false" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    统计表：<asp:Label ID="lbReportID" runat="server" />
  </td></tr>
  <tr><td>
    <asp:DataGrid ID="dgSell" runat="server" AutoGenerateColumns="false" DataKeyField="DetailID" Width="100%">
      <Columns>
        <asp:TemplateColumn HeaderText="客户"><ItemTemplate><%# SetName(DataBinder.Eval(Container.DataItem, "Name").ToString(), DataBinder.Eval(Container.DataItem, "EmpID").ToString(), DataBinder.Eval(Container.DataItem, "AreaID").ToString()) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="EmpName" HeaderText="业务员" />
        <asp:BoundColumn DataField="PayNums" HeaderText="笔数" />
        <asp:BoundColumn DataField="PayMoney" HeaderText="回款金额" DataFormatString="{0:0.00}" />
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="anpSellPay" runat="server" />
  </td></tr>
</table>
</form>
</body>
</html>
