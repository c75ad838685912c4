<%@ Page Language="C#" Inherits="Product_UnitDeploy" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>单位换算</title>
<script type="text/javascript">
function SaveNewClick() {
  var n = document.getElementById('tbConvUnit').value;
  if (!/^\d+$/.test(n)) { alert('请输入换算数量（整数）。'); return false; }
  return true;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<h3><asp:Label ID="lbGoodsName" runat="server" /> 单位换算</h3>
<asp:Label ID="tbGoodsID" runat="server" Visible="false" /><asp:Label ID="lbUnitID" runat="server" Visible="false" />
<p><asp:Label ID="lbGoodsName2" runat="server" /> 的主单位：<asp:TextBox ID="tbUnitName" runat="server" ReadOnly="true" Width="60" /></p>
<asp:DataGrid ID="DgUnit" runat="server" AutoGenerateColumns="false" DataKeyField="ConvID">
  <Columns>
    <asp:BoundColumn DataField="UnitName" HeaderText="换算单位" ReadOnly="true" />
    <asp:TemplateColumn HeaderText="每单位含主单位数">
      <ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Nums") %></ItemTemplate>
      <EditItemTemplate><asp:TextBox ID="tbNums" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Nums") %>' /></EditItemTemplate>
    </asp:TemplateColumn>
    <asp:EditCommandColumn EditText="修改" UpdateText="保存" CancelText="取消" HeaderText="修改" />
    <asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:Button ID="Button1" runat="server" CommandName="DEL" Text="删除" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<p>新增：1 <asp:DropDownList ID="ddlUnit" runat="server" /> = <asp:TextBox ID="tbConvUnit" runat="server" Width="50" />
  <asp:Label ID="lbGoodsName3" runat="server" /> 主单位
  <xi:MouseImage ID="btnAdd" runat="server" AlternateText="添加" />
  <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" /></p>
</form>
</body>
</html>
