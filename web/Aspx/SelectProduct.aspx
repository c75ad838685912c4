<%@ Page Language="C#" Inherits="Aspx_SelectProduct" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>选择货品</title><base target="_self" /><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txGoodsType" runat="server" />
<input type="hidden" id="txGoodsTypeID" runat="server" />
<table width="100%">
<tr>
  <td valign="top" width="160"><ie:TreeView ID="TreeView1" runat="server" AutoPostBack="true" /></td>
  <td valign="top">
    编号 <asp:TextBox ID="txProductNo" runat="server" Width="90" />
    名称 <asp:TextBox ID="txProductName" runat="server" Width="90" />
    类型 <asp:DropDownList ID="ddlGoodsType" runat="server">
      <asp:ListItem Text="全部" /><asp:ListItem Text="原材料" /><asp:ListItem Text="半成品" />
      <asp:ListItem Text="产品" /><asp:ListItem Text="配件" /><asp:ListItem Text="易耗品" />
    </asp:DropDownList>
    <asp:ImageButton ID="BtnSerch" runat="server" AlternateText="查询" />
    <kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
      <Columns>
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:Label ID="lblchoice" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="GoodsID" Visible="false" />
        <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
        <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
        <asp:BoundColumn DataField="Model" HeaderText="型号" />
        <asp:BoundColumn DataField="Spec" HeaderText="规格" />
        <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
        <asp:BoundColumn DataField="Price" HeaderText="单价" />
        <asp:BoundColumn DataField="GoodsType" Visible="false" />
        <asp:TemplateColumn HeaderText="类型"><ItemTemplate><asp:Label ID="lblGoodsType" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存" />
      </Columns>
    </kc:kDataGrid>
    <kc:kProcPage ID="KProcPage1" runat="server" ShowNum="15" />
    <asp:Panel ID="SelectPanel" runat="server" Visible="false">
      <input type="checkbox" onclick="var c=document.getElementsByName('chkID');for(var i=0;i<c.length;i++)c[i].checked=this.checked;" />全选
    </asp:Panel>
    <asp:ImageButton ID="btnOk" runat="server" AlternateText="确定" />
    <input type="button" value="关闭" onclick="window.close();" />
  </td>
</tr>
</table>
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="200" />
</form>
</body>
</html>
