<%@ Page Language="C#" Inherits="Aspx_SelectSale" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>选择客户订单</title><base target="_self" /><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
订单号 <asp:TextBox ID="txSheetNo" runat="server" Width="100" />
客户 <asp:TextBox ID="txClientName" runat="server" Width="100" />
<asp:ImageButton ID="BtnSerch" runat="server" AlternateText="查询" />
<asp:CheckBox ID="chkPlan" runat="server" Text="已计划的" AutoPostBack="true" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:Label ID="lblchoice" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="OrderID" Visible="false" />
    <asp:BoundColumn DataField="OrderNO" HeaderText="订单号" />
    <asp:BoundColumn DataField="CustomerName" HeaderText="客户" />
    <asp:BoundColumn DataField="LinkMan" HeaderText="联系人" />
    <asp:BoundColumn DataField="Mobile" HeaderText="电话" />
    <asp:BoundColumn DataField="BuyDate" HeaderText="订货日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="GiveDate" HeaderText="交货日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<asp:Panel ID="SelectPanel" runat="server" Visible="false">
  <input type="checkbox" onclick="var c=document.getElementsByName('chkID');for(var i=0;i<c.length;i++)c[i].checked=this.checked;" />全选
</asp:Panel>
<asp:ImageButton ID="btnOk" runat="server" AlternateText="确定" />
<input type="button" value="关闭" onclick="window.close();" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="200" />
</form>
</body>
</html>
