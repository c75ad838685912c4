<%@ Page Language="C#" Inherits="Customer_CustHelp" %>
<%@ Register TagPrefix="uc" TagName="CustInfo" Src="~/Customer/Ascx/CustInfo.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>客户售后服务</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:CustInfo ID="CustInfo1" runat="server" />
<asp:DataGrid ID="dgService" runat="server" AutoGenerateColumns="false" DataKeyField="ServiceID" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="Title" HeaderText="主题" />
    <asp:BoundColumn DataField="ServiceDate" HeaderText="服务日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="Operator" HeaderText="参与人" />
    <asp:BoundColumn DataField="WriteMan" HeaderText="记录人" />
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="anpService" runat="server" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
