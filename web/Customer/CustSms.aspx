<%@ Page Language="C#" Inherits="Com.Beldador.Control.Customer_CustSms" %>
<%@ Register TagPrefix="uc" TagName="CustInfo" Src="~/Customer/Ascx/CustInfo.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>客户短信</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:CustInfo ID="CustInfo1" runat="server" />
<asp:Label ID="LabMange1" runat="server" Text="短信记录" />
<span style="display:none"><asp:Label ID="lbCustID" runat="server" /><asp:TextBox ID="PG" runat="server" /></span>
<asp:DataGrid ID="dgSMSCust" runat="server" AutoGenerateColumns="false" DataKeyField="SMSID" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="SMSID" HeaderText="序号" />
    <asp:BoundColumn DataField="SMSContent" HeaderText="短信内容" />
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="anpSMSCust" runat="server" />
<xi:MouseImage ID="ImageButton1" runat="server" AlternateText="发送短信" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
