<%@ Page Language="C#" Inherits="Finance_SellMoneyClear" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="dp" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>收款销账</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="PG" runat="server" style="display:none" />
<table width="100%">
  <tr><td><b>收款销账</b>（已审核的收款）</td></tr>
  <tr><td>
    客户名称 <asp:TextBox ID="tbCustName" runat="server" Width="110" />
    审核日期 <dp:DatePicker ID="dpStartDate" runat="server" /> 至 <dp:DatePicker ID="dpEndDate" runat="server" />
    <asp:ImageButton ID="bnSerach" runat="server" AlternateText="查询" />
    <xi:MouseImage ID="IButDel" runat="server" AlternateText="删除" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr><td>
    <asp:DataGrid ID="dgSell" runat="server" AutoGenerateColumns="false" DataKeyField="PayID" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="LookID" HeaderText="帐期" />
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkID" value="<%# DataBinder.Eval(Container.DataItem, "PayID") %>" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="FullName" HeaderText="客户" />
        <asp:TemplateColumn HeaderText="类型"><ItemTemplate><%# PayType(Convert.ToInt32(DataBinder.Eval(Container.DataItem, "Type"))) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="PayMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="PayTime" HeaderText="收款日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="PayMan" HeaderText="付款人" />
        <asp:BoundColumn DataField="RecvedMan" HeaderText="收款人" />
        <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
        <asp:BoundColumn DataField="CheckTime" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="anpSellPay" runat="server" />
  </td></tr>
</table>
</form>
</body>
</html>
