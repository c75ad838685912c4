<%@ Page Language="C#" Inherits="Finance_ReceiveList" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="dp" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>客户收款</title><script src="../js/common.js"></script>
<script type="text/javascript">
// 帐期的收款记录：SellPayList.aspx?ID=帐期&Check=，关闭后按当前页重新读取
function payList(id) {
  fnOpenModWinM('../js/modalWin.htm?page=../Finance/SellPayList.aspx?ID=' + id + '&Check=' + document.getElementById('tbCheck').value, 'ServoceMod');
  document.getElementById('PG').value = 'ok'; document.forms[0].submit();
}
</script></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="PG" runat="server" style="display:none" />
<asp:TextBox ID="SellID" runat="server" style="display:none" />
<asp:TextBox ID="tbCheck" runat="server" style="display:none" />
<table width="100%">
  <tr><td><b>客户收款</b>（按应收帐期）</td></tr>
  <tr><td>
    客户编号 <asp:TextBox ID="tbCustCoding" runat="server" Width="80" />
    客户名称 <asp:TextBox ID="tbCustName" runat="server" Width="110" />
    状态 <asp:DropDownList ID="ddlStatus" runat="server">
      <asp:ListItem Value="" Text="全部" /><asp:ListItem Value="0" Text="未结清" /><asp:ListItem Value="1" Text="已结清" />
    </asp:DropDownList>
    日期 <dp:DatePicker ID="dpStartDate" runat="server" /> 至 <dp:DatePicker ID="dpEndDate" runat="server" />
    <asp:ImageButton ID="imbSearch" runat="server" AlternateText="查询" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr><td>
    <asp:DataGrid ID="dgSell" runat="server" AutoGenerateColumns="false" DataKeyField="CPayID" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="CustNO" HeaderText="客户编号" />
        <asp:BoundColumn DataField="FullName" HeaderText="客户名称" />
        <asp:BoundColumn DataField="CountAllMoney" HeaderText="应收金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="PayMoney" HeaderText="实收金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="NoPayMoney" HeaderText="未收金额" DataFormatString="{0:0.00}" />
        <asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Status").ToString() == "1" ? "已结清" : "未结清" %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="SellAllDate" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:TemplateColumn HeaderText="添加操作"><ItemTemplate><a href="javascript:void(0)" onclick="payList(<%# DataBinder.Eval(Container.DataItem, "CPayID") %>);return false;">收款</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="anpGet" runat="server" />
  </td></tr>
</table>
</form>
</body>
</html>
