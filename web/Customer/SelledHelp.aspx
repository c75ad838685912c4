<%@ Page Language="C#" Inherits="Customer_SelledHelp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<html>
<head><title>售后服务</title><script src="../js/common.js"></script>
<script type="text/javascript">
function SaveClick() {
  if (document.all.tbCustID.value == '') { alert('请选择客户！'); return false; }
  if (document.all.tbTitle.value == '') { alert('请输入主题！'); return false; }
  return true;
}
function SelectCust() {
  var r = fnOpenModWinM('../js/modalWin.htm?page=../Customer/CustSearch.aspx', 'CustSearch');
  if (r) { var a = String(r).split(','); document.all.tbCustID.value = a[0]; document.all.tbCustName.value = a[1]; }
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<table>
  <tr><td>客户</td><td><asp:TextBox ID="tbCustName" runat="server" ReadOnly="true" /><input type="button" value="..." onclick="SelectCust()" />
    <asp:TextBox ID="tbCustID" runat="server" style="display:none" /></td></tr>
  <tr><td>主题</td><td><asp:TextBox ID="tbTitle" runat="server" Width="300" /></td></tr>
  <tr><td>服务日期</td><td><cc:DatePicker ID="tbTime" runat="server" /></td></tr>
  <tr><td>参与人</td><td><asp:TextBox ID="tbJoinMan" runat="server" /></td></tr>
  <tr><td>记录人</td><td><asp:TextBox ID="tbLogMan" runat="server" /></td></tr>
  <tr><td>内容</td><td><asp:TextBox ID="tbContent" runat="server" TextMode="MultiLine" Rows="6" Columns="50" /></td></tr>
  <tr><td colspan="2">
    <kc:xMouseImage ID="ibnSave" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="ibnEdit" runat="server" AlternateText="修改" Visible="false" />
    <xi:MouseImage ID="ibtnDel" runat="server" AlternateText="删除" Visible="false" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    <asp:TextBox ID="R" runat="server" style="display:none" /><span style="display:none"><asp:Label ID="lbID" runat="server" /></span>
  </td></tr>
</table>
</form>
</body>
</html>
