<%@ Control Language="C#" Inherits="Customer.Customer_TaskAdd" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<script type="text/javascript">
function SaveClick() {
  if (document.getElementById('<%= tbAllMoney.ClientID %>').value == '' || document.getElementById('<%= tbL.ClientID %>').value == '') { alert('请输入任务额和基本返点率！'); return false; }
  return true;
}
function SelectCust() {
  var r = fnOpenModWinM('../js/modalWin.htm?page=../Customer/CustSearch.aspx', 'CustSearch');
  if (r) { var a = String(r).split(','); document.getElementById('<%= TextBox1.ClientID %>').value = a[0]; document.getElementById('<%= tbCustName.ClientID %>').value = a[1]; }
}
</script>
<table>
  <tr><td colspan="2"><asp:Label ID="LabTitle" runat="server" /> <asp:Label ID="Label1" runat="server" Text="信息添加" /></td></tr>
  <tr><td>年份</td><td><asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" /></td></tr>
  <tr id="tr1" runat="server">
    <td id="TD1" runat="server">客户</td>
    <td id="TD2" runat="server"><asp:TextBox ID="tbCustName" runat="server" ReadOnly="true" /><input type="button" value="..." onclick="SelectCust()" />
      <asp:TextBox ID="TextBox1" runat="server" style="display:none" /></td>
  </tr>
  <tr><td>任务额</td><td><asp:TextBox ID="tbAllMoney" runat="server" /></td></tr>
  <tr><td>开始日期</td><td><cc:DatePicker ID="dpStartTime" runat="server" /></td></tr>
  <tr><td>结束日期</td><td><cc:DatePicker ID="dtEndTime" runat="server" /></td></tr>
  <tr><td>基本返点率(%)</td><td><asp:TextBox ID="tbL" runat="server" /></td></tr>
  <tr><td colspan="2">
    <xi:MouseImage ID="SaveButton" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="EditButton" runat="server" AlternateText="修改" Visible="false" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    <asp:TextBox ID="R" runat="server" style="display:none" />
    <span style="display:none"><asp:Label ID="t" runat="server" Text="0" /><asp:Label ID="s" runat="server" Text="0" /><asp:Label ID="i" runat="server" Text="0" /></span>
  </td></tr>
</table>
