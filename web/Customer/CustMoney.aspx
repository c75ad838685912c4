<%@ Page Language="C#" Inherits="Customer_CustMoney" %>
<%@ Register TagPrefix="uc" TagName="CustInfo" Src="~/Customer/Ascx/CustInfo.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>客户往来款</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:CustInfo ID="CustInfo1" runat="server" />
应收合计 <asp:Label ID="lbAllMoney" runat="server" /> 已收合计 <asp:Label ID="lbPayMoney" runat="server" /> 余额 <asp:Label ID="lbBalance" runat="server" />
<asp:DataGrid ID="dgPay" runat="server" AutoGenerateColumns="false" DataKeyField="PayID" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="PayTime" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:TemplateColumn HeaderText="类型"><ItemTemplate><%# PayTypeName(DataBinder.Eval(Container.DataItem, "Type")) %></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="PayMoney" HeaderText="金额" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="PayMan" HeaderText="付款人" />
    <asp:BoundColumn DataField="RecvedMan" HeaderText="收款人" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="anpPay" runat="server" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
