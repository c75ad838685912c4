<%@ Page Language="C#" Inherits="Aspx_SelectCustomer" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>选择客户</title><base target="_self" /><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
编号 <asp:TextBox ID="txCustNo" runat="server" Width="90" />
名称 <asp:TextBox ID="txCustName" runat="server" Width="90" />
类型 <asp:DropDownList ID="ddlCustType" runat="server">
  <asp:ListItem Text="全部" /><asp:ListItem Text="客户" /><asp:ListItem Text="供应商" />
</asp:DropDownList>
<asp:ImageButton ID="BtnSerch" runat="server" AlternateText="查询" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:Label ID="lblchoice" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="CustomerID" Visible="false" />
    <asp:BoundColumn DataField="CustNO" HeaderText="编号" />
    <asp:BoundColumn DataField="ShortName" HeaderText="简称" />
    <asp:BoundColumn DataField="FullName" HeaderText="全称" />
    <asp:BoundColumn DataField="Corporation" HeaderText="法人" />
    <asp:BoundColumn DataField="LinkMan" HeaderText="联系人" />
    <asp:BoundColumn DataField="Tel1" HeaderText="电话" />
    <asp:BoundColumn DataField="Type" Visible="false" />
    <asp:TemplateColumn HeaderText="类型"><ItemTemplate><asp:Label ID="lblCustType" runat="server" /></ItemTemplate></asp:TemplateColumn>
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
