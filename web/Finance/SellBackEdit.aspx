<%@ Page Language="C#" Inherits="Finance_SellBackEdit" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="dp" Namespace="CustomControls" Assembly="Erp" %>
<html>
<head><title>收款单</title><script src="../js/common.js"></script>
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
  <tr><td colspan="4"><b><asp:Label ID="LabTitle" runat="server" Text="收款信息" /></b>　<asp:Label ID="lbStatus" runat="server" />
    <asp:Label ID="PayID" runat="server" style="display:none" /><asp:Label ID="LookID" runat="server" style="display:none" /><asp:Label ID="lbCustID" runat="server" style="display:none" /></td></tr>
  <tr><td colspan="4">客户：<asp:Label ID="lbCustName" runat="server" />　<asp:Label ID="lbCountMoney" runat="server" />　<asp:Label ID="lbPay" runat="server" />　<asp:Label ID="lbNoPay" runat="server" /></td></tr>
  <tr><td>收款方式</td><td><asp:DropDownList ID="ddlType" runat="server" /></td>
      <td>类型</td><td><asp:DropDownList ID="ddlPayType" runat="server">
        <asp:ListItem Value="0" Text="收款" /><asp:ListItem Value="1" Text="退款" /><asp:ListItem Value="2" Text="返点" />
        <asp:ListItem Value="3" Text="调整项目" /><asp:ListItem Value="4" Text="维护费用" /><asp:ListItem Value="5" Text="托运费用" />
      </asp:DropDownList></td></tr>
  <tr><td>付款人</td><td><asp:TextBox ID="tbFMan" runat="server" /></td>
      <td>收款人</td><td><asp:TextBox ID="tbSMan" runat="server" /></td></tr>
  <tr><td>金额</td><td><asp:TextBox ID="tbAllMoney" runat="server" /></td>
      <td>收款日期</td><td><dp:DatePicker ID="dtpTime" runat="server" /></td></tr>
  <tr><td>经办人</td><td><asp:TextBox ID="tbMan" runat="server" ReadOnly="true" /></td>
      <td>备注</td><td><asp:TextBox ID="tbMome" runat="server" /></td></tr>
  <tr><td colspan="4" align="center">
    <xi:MouseImage ID="SaveButton" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="EditButton" runat="server" AlternateText="修改" />
    <xi:MouseImage ID="tbLook" runat="server" AlternateText="审核" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
