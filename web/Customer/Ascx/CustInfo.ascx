<%@ Control Language="C#" Inherits="Customer_Ascx_CustInfo" %>
<table><tr><td>
  <asp:Button ID="bnMessage" runat="server" Text="客户信息" />
  <asp:Button ID="bnHelp" runat="server" Text="售后服务" />
  <asp:Button ID="bnBack" runat="server" Text="返点" />
  <asp:Button ID="bnSms" runat="server" Text="短信" />
  <asp:Button ID="bnMoney" runat="server" Text="往来款" />
  <asp:Button ID="Button1" runat="server" Text="价格" />
  <span style="display:none"><asp:Label ID="Label1" runat="server" /><asp:Label ID="Label2" runat="server" /></span>
</td></tr></table>
