<%@ Page Language="C#" Inherits="Finance_custpay" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>应付账款</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="R" runat="server" style="display:none" />
<asp:TextBox ID="PG" runat="server" style="display:none" />
<asp:TextBox ID="SellID" runat="server" style="display:none" />
<table width="100%">
  <tr><td><b>应付账款</b>（双击供应商查看采购单与结算）</td></tr>
  <tr><td>
    供应商编号 <asp:TextBox ID="tbCustCoding" runat="server" Width="90" />
    供应商名称 <asp:TextBox ID="tbCustName" runat="server" Width="120" />
    <asp:ImageButton ID="imbSearch" runat="server" AlternateText="查询" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr><td>
    <asp:DataGrid ID="dgSell" runat="server" AutoGenerateColumns="false" DataKeyField="CustomerID" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="CustNO" HeaderText="供应商编号" />
        <asp:BoundColumn DataField="FullName" HeaderText="供应商名称" />
        <asp:BoundColumn DataField="CountAllMoney" HeaderText="应付金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="PayMoney" HeaderText="已付金额" DataFormatString="{0:0.00}" />
        <asp:TemplateColumn HeaderText="未付金额">
          <ItemTemplate><%# NoPay(DataBinder.Eval(Container.DataItem, "CountAllMoney").ToString(), DataBinder.Eval(Container.DataItem, "PayMoney").ToString()) %></ItemTemplate>
        </asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="anpGet" runat="server" />
  </td></tr>
  <tr><td>应付合计：<asp:Label ID="lblAllMoney" runat="server" />
    已付合计：<asp:Label ID="lblPayMoney" runat="server" />
    未付合计：<asp:Label ID="NoPayMoney" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
