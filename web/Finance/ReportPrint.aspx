<%@ Page Language="C#" Inherits="Finance_ReportPrint" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>回款统计表打印</title>
<script type="text/javascript">
function printview() { window.print(); }
function printsetup() { window.print(); }
</script></head>
<body>
<form id="Form1" runat="server">
<table width="100%">
  <tr><td align="center"><b>回款统计表</b>　编号：<asp:Label ID="lbReportID" runat="server" />　打印时间：<asp:Label ID="lbTime" runat="server" /></td></tr>
  <tr><td>
    <asp:DataGrid ID="dgSell" runat="server" AutoGenerateColumns="false" Width="100%">
      <Columns>
        <asp:TemplateColumn HeaderText="客户"><ItemTemplate><%# SetName(DataBinder.Eval(Container.DataItem, "Name").ToString(), DataBinder.Eval(Container.DataItem, "EmpID").ToString(), DataBinder.Eval(Container.DataItem, "AreaID").ToString()) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="EmpName" HeaderText="业务员" />
        <asp:BoundColumn DataField="PayNums" HeaderText="笔数" />
        <asp:BoundColumn DataField="PayMoney" HeaderText="回款金额" DataFormatString="{0:0.00}" />
      </Columns>
    </asp:DataGrid>
  </td></tr>
  <tr><td align="center">
    <xi:MouseImage ID="btnView" runat="server" AlternateText="预览" />
    <xi:MouseImage ID="btnSet" runat="server" AlternateText="设置" />
    <xi:MouseImage ID="btnPrint" runat="server" AlternateText="打印" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
