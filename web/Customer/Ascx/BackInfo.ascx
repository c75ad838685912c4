<%@ Control Language="C#" Inherits="Customer_Ascx_BackInfo" %>
<table><tr><td>
  <asp:Button ID="bnCommTask" runat="server" Text="通用任务额" />
  <asp:Button ID="bnCommRake" runat="server" Text="通用返点率" />
  <asp:Button ID="bnTask" runat="server" Text="客户任务额" />
  <asp:Button ID="bnRake" runat="server" Text="客户返点率" />
  <span style="display:none"><asp:Label ID="Label1" runat="server" /></span>
</td></tr></table>
