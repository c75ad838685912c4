<%@ Page Language="C#" Inherits="Product_UnitDeploy" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>单位换算</title>
<base target="_self" />
<script type="text/javascript">
function SaveNewClick() {
  if (!/^\d+$/.test(document.getElementById('tbConvUnit').value.replace(/\s/g, ''))) { alert('换算数量请输入整数！'); return false; }
  return true;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<table width="100%">
  <tr><td colspan="2"><b><asp:Label ID="lbGoodsName" runat="server" /> 的单位换算</b>
    <asp:Label ID="tbGoodsID" runat="server" Visible="false" /><asp:Label ID="lbUnitID" runat="server" Visible="false" /></td></tr>
  <tr><td>商品：</td><td><asp:Label ID="lbGoodsName2" runat="server" /></td></tr>
  <tr><td>主单位：</td><td><asp:TextBox ID="tbUnitName" runat="server" ReadOnly="true" /></td></tr>
  <tr><td colspan="2">
    <asp:DataGrid ID="DgUnit" runat="server" AutoGenerateColumns="false" DataKeyField="ConvID" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="UnitName" HeaderText="换算单位" ReadOnly="true" />
        <asp:TemplateColumn HeaderText="数量">
          <ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Nums") %></ItemTemplate>
          <EditItemTemplate><asp:TextBox ID="tbNums" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Nums") %>' /></EditItemTemplate>
        </asp:TemplateColumn>
        <asp:EditCommandColumn EditText="修改" UpdateText="更新" CancelText="取消" HeaderText="修改" />
        <asp:TemplateColumn HeaderText="删除">
          <ItemTemplate><asp:Button ID="Button1" runat="server" Text="删除" CommandName="DEL" /></ItemTemplate>
        </asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
  </td></tr>
  <tr><td colspan="2">1 <asp:Label ID="lbGoodsName3" runat="server" />主单位 = <asp:TextBox ID="tbConvUnit" runat="server" Width="60" /> <asp:DropDownList ID="ddlUnit" runat="server" />
    <xi:MouseImage ID="btnAdd" runat="server" AlternateText="添加" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" /></td></tr>
</table>
</form>
</body>
</html>
