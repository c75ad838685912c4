<%@ Page Language="C#" Inherits="erp.M_membercard.membercardType_add" %>
<html>
<head><title>新增会员卡类别</title></head>
<body>
<form id="Form1" runat="server">
<table>
  <tr><td>编号</td><td><asp:TextBox ID="txtcardway" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>类别</td><td>
    <asp:RadioButton ID="RadioButton1" runat="server" GroupName="way" Text="折扣" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" />
    <asp:RadioButton ID="RadioButton2" runat="server" GroupName="way" Text="积分" AutoPostBack="true" OnCheckedChanged="RadioButton2_CheckedChanged" /></td></tr>
  <tr><td>折扣</td><td><asp:TextBox ID="txtciaml" runat="server" /></td></tr>
  <tr><td>备注</td><td><asp:TextBox ID="txtremark" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
  <tr><td colspan="2"><asp:CheckBox ID="CheckBox1" runat="server" Text="继续添加" /></td></tr>
  <tr><td colspan="2"><asp:Button ID="Button2" runat="server" Text="保存" OnClick="Button2_Click" /> <asp:Button ID="Button1" runat="server" Text="返回" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
