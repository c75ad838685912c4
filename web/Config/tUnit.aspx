<%@ Page Language="C#" Inherits="Config_tUnit" %>
<%@ Register TagPrefix="kw" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>计量单位</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
// add (id 0) or edit a unit and its conversions; the list is read again when the dialog closes
function JumpAdd(id) {
  var r = fnOpenModWinSize('AddSetUnit.aspx?GoodsType=' + document.getElementById('txGoodsType').value + '&ID=' + id + '&rand=' + Math.random(), 'unit', 520, 480);
  var w = window.__lastDialog;
  if (!w) { self.location.href = self.location.href; return; }
  window.__lastDialog = null;
  var t = setInterval(function () { if (w.closed) { clearInterval(t); self.location.href = self.location.href; } }, 300);
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txGoodsType" runat="server" />
<table width="100%">
  <tr><td valign="top" width="160"><ie:TreeView ID="TreeView1" runat="server" /></td>
  <td valign="top">
    <asp:Label ID="lblGoods" runat="server" />
    <kw:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="UnitID" AllowPaging="true" PageSize="15" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="UnitName" HeaderText="计量单位" />
        <asp:TemplateColumn HeaderText="选择">
          <ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "UnitID") %>' /></ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="货物类别">
          <ItemTemplate><%# GoodsTypeBind(DataBinder.Eval(Container.DataItem, "GoodsType").ToString()) %></ItemTemplate>
        </asp:TemplateColumn>
        <asp:BoundColumn DataField="Count" HeaderText="换算" />
        <asp:TemplateColumn HeaderText="添加换算计量单位操作">
          <ItemTemplate><a href="javascript:JumpAdd('<%# DataBinder.Eval(Container.DataItem, "UnitID") %>')">修改/换算</a></ItemTemplate>
        </asp:TemplateColumn>
      </Columns>
    </kw:kDataGrid>
    <kw:xMouseImage ID="btnAdd" runat="server" AlternateText="新增" />
    <kw:xMouseImage ID="IButDel" runat="server" AlternateText="删除" />
    <kw:xMouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
