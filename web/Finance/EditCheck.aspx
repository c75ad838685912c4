<%@ Page Language="C#" Inherits="Finance_EditCheck" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="dp" Namespace="CustomControls" Assembly="Erp" %>
<html>
<head><title>付款单</title><script src="../js/common.js"></script>
<script type="text/javascript">
function SaveClick() {
  var m = document.getElementById('tbAllMoney').value;
  if (!/^\s*[-+]?\d+(\.\d+)?\s*$/.test(m)) { alert('请输入正确的金额！'); return false; }
  return true;
}
</script></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="R" runat="server" style="display:none" />
<table width="100%">
  <tr><td colspan="4"><b><asp:Label ID="LabTitle" runat="server" Text="付款信息" /></b>
    <asp:Label ID="SellID" runat="server" style="display:none" /><asp:Label ID="PayID" runat="server" style="display:none" /><asp:Label ID="lbEndID" runat="server" style="display:none" /></td></tr>
  <tr><td colspan="4" id="TD1" runat="server"><asp:Label ID="lbCountMoney" runat="server" />　<asp:Label ID="lbPay" runat="server" />　<asp:Label ID="lbNoPay" runat="server" />
    　可付金额：<asp:TextBox ID="tbNoMoney" runat="server" ReadOnly="true" Width="80" /></td></tr>
  <tr><td>付款方式</td><td><asp:DropDownList ID="ddlType" runat="server" /><asp:TextBox ID="tbTypeName" runat="server" Visible="false" Width="100" /></td>
      <td>类型</td><td><asp:DropDownList ID="ddlPayType" runat="server">
        <asp:ListItem Value="0" Text="付款" /><asp:ListItem Value="1" Text="退款" /><asp:ListItem Value="2" Text="调整项目" />
      </asp:DropDownList><asp:TextBox ID="tbPayType" runat="server" Visible="false" Width="100" /></td></tr>
  <tr><td>付款人</td><td><asp:TextBox ID="tbFMan" runat="server" /></td>
      <td>收款人</td><td><asp:TextBox ID="tbSMan" runat="server" /></td></tr>
  <tr><td>金额</td><td><asp:TextBox ID="tbAllMoney" runat="server" /></td>
      <td>付款日期</td><td><dp:DatePicker ID="dtpTime" runat="server" /><asp:TextBox ID="tbTime" runat="server" Visible="false" Width="100" /></td></tr>
  <tr><td>经办人</td><td><asp:TextBox ID="tbMan" runat="server" /></td>
      <td>备注</td><td><asp:TextBox ID="tbMome" runat="server" /></td></tr>
  <tr><td colspan="4" align="center">
    <xi:MouseImage ID="SaveButton" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="EditButton" runat="server" AlternateText="修改" Visible="false" />
    <xi:MouseImage ID="tbLook" runat="server" AlternateText="审核" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
