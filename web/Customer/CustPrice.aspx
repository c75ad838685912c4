<%@ Page Language="C#" Inherits="Customer_CustPrice" %>
<%@ Register TagPrefix="uc" TagName="CustInfo" Src="~/Customer/Ascx/CustInfo.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>客户产品价格</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:CustInfo ID="CustInfo1" runat="server" />
<asp:DataGrid ID="dgPrice" runat="server" AutoGenerateColumns="false" DataKeyField="PriceID" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Price" HeaderText="价格" DataFormatString="{0:0.##}" />
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="anpPrice" runat="server" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
