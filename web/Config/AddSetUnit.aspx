<%@ Page Language="C#" Inherits="Config_AddSetUnit" %>
<%@ Register TagPrefix="kw" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>计量单位</title>
<base target="_self" />
<script type="text/javascript">
function SaveClick() {
  if (document.getElementById('tbUnitName').value.replace(/\s/g, '') == '') { alert('单位名称不能为空！'); return false; }
  return true;
}
function SaveNewClick() {
  if (!/^\d+$/.test(document.getElementById('tbConvUnitNum').value.replace(/\s/g, ''))) { alert('换算数量请输入整数！'); return false; }
  return true;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txGoodsType" runat="server" />
<table width="100%">
  <tr><td colspan="2"><b><asp:Label ID="Label1" runat="server" Text="新增" />计量单位</b> <asp:Label ID="lblGoods" runat="server" />
    <asp:Label ID="EditID" runat="server" Visible="false" /><asp:Label ID="lbConvID" runat="server" Visible="false" /></td></tr>
  <tr><td>单位名称：</td><td><asp:TextBox ID="tbUnitName" runat="server" />
    <asp:ImageButton ID="ibSave" runat="server" AlternateText="保存" />
    <asp:ImageButton ID="ibEdit" runat="server" AlternateText="修改" Visible="false" />
    <xi:MouseImage ID="ibtnDel" runat="server" AlternateText="删除" Visible="false" /></td></tr>
  <tr><td colspan="2"><b><asp:Label ID="Label2" runat="server" Text="新增" />换算计量单位</b></td></tr>
  <tr><td>1 个本单位 =</td><td><asp:TextBox ID="tbConvUnitNum" runat="server" Width="60" /> <asp:DropDownList ID="Ddl" runat="server" />
    <asp:ImageButton ID="ibSaveNew" runat="server" AlternateText="添加换算" />
    <asp:ImageButton ID="ibEditNew" runat="server" AlternateText="修改换算" /></td></tr>
  <tr><td colspan="2">
    <kw:kDataGrid ID="DgUnit" runat="server" AutoGenerateColumns="false" DataKeyField="ConvID" Width="100%">
      <Columns>
        <asp:TemplateColumn HeaderText="数量">
          <ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Nums") %></ItemTemplate>
          <EditItemTemplate><asp:TextBox ID="tbNums" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Nums") %>' /></EditItemTemplate>
        </asp:TemplateColumn>
        <asp:BoundColumn DataField="UnitName" HeaderText="换算单位" ReadOnly="true" />
        <asp:EditCommandColumn EditText="修改" UpdateText="更新" CancelText="取消" HeaderText="修改" />
        <asp:TemplateColumn HeaderText="删除">
          <ItemTemplate><asp:Button ID="Button1" runat="server" Text="删除" CommandName="DEL" /></ItemTemplate>
        </asp:TemplateColumn>
      </Columns>
    </kw:kDataGrid>
  </td></tr>
  <tr><td colspan="2">
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    <asp:TextBox ID="R" runat="server" style="display:none" />
  </td></tr>
</table>
</form>
</body>
</html>
