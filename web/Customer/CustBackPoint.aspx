<%@ Page Language="C#" Inherits="Customer_CustBackPoint" %>
<%@ Register TagPrefix="uc" TagName="CustInfo" Src="~/Customer/Ascx/CustInfo.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>客户返点</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:CustInfo ID="CustInfo1" runat="server" />
<asp:DataGrid ID="dgBack" runat="server" AutoGenerateColumns="false" DataKeyField="ID" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="Year" HeaderText="年份" />
    <asp:BoundColumn DataField="SellMoney" HeaderText="销售额" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="BaseMoney" HeaderText="基本定额" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="Rate" HeaderText="超额返点率(%)" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="RakeoffMoney" HeaderText="返点金额" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="PayDate" HeaderText="返点日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="PayMan" HeaderText="付款人" />
    <asp:BoundColumn DataField="GetMan" HeaderText="领取人" />
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="anpBack" runat="server" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
