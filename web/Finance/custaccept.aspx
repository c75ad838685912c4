<%@ Page Language="C#" Inherits="Finance_custaccept" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>应收账款</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="R" runat="server" style="display:none" />
<asp:TextBox ID="PG" runat="server" style="display:none" />
<table width="100%">
  <tr><td><b>应收账款</b>（双击客户查看销售单与结算）</td></tr>
  <tr><td>
    客户编号 <asp:TextBox ID="tbCustCoding" runat="server" Width="90" />
    客户名称 <asp:TextBox ID="tbCustName" runat="server" Width="120" />
    <asp:ImageButton ID="imbSearch" runat="server" AlternateText="查询" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr><td>
    <asp:DataGrid ID="dgSell" runat="server" AutoGenerateColumns="false" DataKeyField="customerid" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="custno" HeaderText="客户编号" />
        <asp:BoundColumn DataField="fullname" HeaderText="客户名称" />
        <asp:BoundColumn DataField="countAllMoney" HeaderText="应收金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="PayMoney" HeaderText="已收金额" DataFormatString="{0:0.00}" />
        <asp:TemplateColumn HeaderText="未收金额">
          <ItemTemplate><%# NoPay(DataBinder.Eval(Container.DataItem, "countAllMoney").ToString(), DataBinder.Eval(Container.DataItem, "PayMoney").ToString()) %></ItemTemplate>
        </asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="anpGet" runat="server" OnPageChanged="Pager_PageChanged_1" />
  </td></tr>
  <tr><td>应收合计：<asp:Label ID="lblAllMoney" runat="server" />
    已收合计：<asp:Label ID="lblPayMoney" runat="server" />
    未收合计：<asp:Label ID="NoPayMoney" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
