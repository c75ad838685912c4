<%@ Page Language="C#" Inherits="Finance_ReportList" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="dp" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>回款统计表</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<table width="100%">
  <tr><td><b>回款统计表</b>（双击查看）</td></tr>
  <tr><td>
    制表日期 <dp:DatePicker ID="dpStartDate" runat="server" /> 至 <dp:DatePicker ID="dpEndDate" runat="server" />
    <asp:ImageButton ID="bnSerach" runat="server" AlternateText="查询" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr><td>
    <asp:DataGrid ID="dgSell" runat="server" AutoGenerateColumns="false" DataKeyField="ReportID" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="ReportID" HeaderText="编号" />
        <asp:BoundColumn DataField="StartDate" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="EndDate" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="EmpName" HeaderText="业务员" />
        <asp:BoundColumn DataField="AreaID" HeaderText="地区" />
        <asp:BoundColumn DataField="PayMoney" HeaderText="回款合计" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="MakeBillMan" HeaderText="制表人" />
        <asp:BoundColumn DataField="MakeBillDate" HeaderText="制表日期" DataFormatString="{0:yyyy-MM-dd}" />
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="anpSellPay" runat="server" />
  </td></tr>
</table>
</form>
</body>
</html>
