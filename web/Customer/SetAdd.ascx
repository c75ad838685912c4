<%@ Control Language="C#" Inherits="Com.Beldador.Control.Customer_SetAdd" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<script type="text/javascript">
function SaveClick() {
  if (document.getElementById('<%= tbNext.ClientID %>').value == '' || document.getElementById('<%= tbPrev.ClientID %>').value == ''
      || document.getElementById('<%= tbL.ClientID %>').value == '') { alert('请输入下限、上限和返点率！'); return false; }
  return true;
}
function SelectCust() {
  var r = fnOpenModWinM('../js/modalWin.htm?page=../Customer/CustSearch.aspx', 'CustSearch');
  if (r) { var a = String(r).split(','); document.getElementById('<%= TextBox1.ClientID %>').value = a[0]; document.getElementById('<%= tbCustName.ClientID %>').value = a[1]; }
}
</script>
<table>
  <tr><td colspan="2"><asp:Label ID="LabTitle" runat="server" /> <asp:Label ID="Label2" runat="server" Text="信息添加" /></td></tr>
  <tr><td>年份</td><td><asp:DropDownList ID="ddlYear" runat="server" /></td></tr>
  <tr id="tr1" runat="server">
    <td id="TD1" runat="server">客户</td>
    <td id="TD2" runat="server"><asp:TextBox ID="tbCustName" runat="server" ReadOnly="true" /><input type="button" value="..." onclick="SelectCust()" />
      <asp:TextBox ID="TextBox1" runat="server" style="display:none" /></td>
  </tr>
  <tr><td>超额下限</td><td><asp:TextBox ID="tbNext" runat="server" /></td></tr>
  <tr><td>超额上限</td><td><asp:TextBox ID="tbPrev" runat="server" /></td></tr>
  <tr><td>返点率(%)</td><td><asp:TextBox ID="tbL" runat="server" /></td></tr>
  <tr><td colspan="2">
    <xi:MouseImage ID="SaveButton" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="EditButton" runat="server" AlternateText="修改" Visible="false" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    <asp:TextBox ID="R" runat="server" style="display:none" />
    <span style="display:none"><asp:Label ID="t" runat="server" Text="0" /><asp:Label ID="s" runat="server" Text="0" /><asp:Label ID="i" runat="server" Text="0" /></span>
  </td></tr>
</table>
