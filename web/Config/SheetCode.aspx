<%@ Page Language="C#" Inherits="Config_SheetCode" %>
<%@ Register TagPrefix="ix" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>单据编号设置</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function EditCode() {
  var id = document.getElementById('txTemp').value;
  if (id == '') { alert('请选择要修改的单据编码！'); return; }
  var r = fnOpenModWinSize('../Css/modalWin.htm?page=../Config/SheetCodeEdit.aspx?SheetID=' + id + '&CompID=' + document.getElementById('txCompID').value, '', 600, 320);
  afterDialog(r, 'txDbClick');
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<ix:kPopupWin ID="KPopupWin1" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<input type="hidden" id="txDbClick" runat="server" />
<input type="hidden" id="txTemp" name="txTemp" />
<table width="100%">
<tr>
  <td valign="top" width="180">公司<br /><ie:TreeView ID="TreeView1" runat="server" /></td>
  <td valign="top">
    <b>本公司单据编码</b>
    <ix:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%" AllowPaging="true" PageSize="10">
      <PagerStyle Mode="NumericPages" />
      <Columns>
        <asp:BoundColumn DataField="SheetName" HeaderText="单据名称" />
        <asp:BoundColumn DataField="CodeID" HeaderText="ID" />
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="ChkID1" value='<%# DataBinder.Eval(Container.DataItem, "CodeID") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="SheetType" HeaderText="单据类型" />
        <asp:BoundColumn DataField="Code" HeaderText="编码" />
        <asp:BoundColumn DataField="Memo" HeaderText="备注" />
      </Columns>
    </ix:kDataGrid>
    <asp:Button ID="btnDelCode" runat="server" Text="删除所选编码" />
    <img id="btnEdit" runat="server" alt="修改" onclick="EditCode()" />
    <br /><b>缺省单据编码</b>
    <ix:kDataGrid ID="KDataGrid2" runat="server" AutoGenerateColumns="false" Width="100%" AllowPaging="true" PageSize="30">
      <PagerStyle Mode="NumericPages" />
      <Columns>
        <asp:BoundColumn DataField="SheetName" HeaderText="单据名称" />
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="ChkID2" value='<%# DataBinder.Eval(Container.DataItem, "ID") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="SheetType" HeaderText="单据类型" />
        <asp:BoundColumn DataField="DefaultCode" HeaderText="缺省编码" />
      </Columns>
    </ix:kDataGrid>
    <asp:Button ID="btnAddCode" runat="server" Text="添加所选编码" />
  </td>
</tr>
</table>
</form>
</body>
</html>
