<%@ Page Language="C#" Inherits="erp.M_membercard.cardMaterial_update" %>
<html>
<head><title>修改会员卡</title></head>
<body>
<form id="Form1" runat="server">
<table>
  <tr><td>卡类别编号</td><td><asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />
    <asp:RequiredFieldValidator ID="Requiredfieldvalidator3" runat="server" ControlToValidate="DropDownList1" InitialValue="选择编号" ErrorMessage="请选择卡类别" Display="Dynamic" /></td></tr>
  <tr><td>卡类别</td><td><asp:TextBox ID="txtcardway" runat="server" /></td></tr>
  <tr><td>折扣</td><td><asp:TextBox ID="txtzekou" runat="server" /></td></tr>
  <tr><td>会员卡号</td><td><asp:TextBox ID="txtMembernumber" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtMembernumber" ErrorMessage="请输入会员卡号" Display="Dynamic" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtMembernumber" ValidationExpression="\d{1,9}" ErrorMessage="会员卡号必须是数字" Display="Dynamic" />
    <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="txtMembernumber" ErrorMessage="该会员卡号已存在" Display="Dynamic" /></td></tr>
  <tr><td>生效日期</td><td><asp:TextBox ID="txtAvailabilitydate" runat="server" /></td></tr>
  <tr><td>截止日期</td><td><asp:TextBox ID="txtClosingdate" runat="server" /></td></tr>
  <tr><td>状态</td><td><asp:TextBox ID="txtRunCondition" runat="server" /></td></tr>
  <tr><td>会员姓名</td><td><asp:TextBox ID="txtMembername" runat="server" />
    <asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" ControlToValidate="txtMembername" ErrorMessage="请输入会员姓名" Display="Dynamic" /></td></tr>
  <tr><td>生日</td><td><asp:TextBox ID="txtBirthday" runat="server" /></td></tr>
  <tr><td>电话</td><td><asp:TextBox ID="txttel" runat="server" /></td></tr>
  <tr><td>E-mail</td><td><asp:TextBox ID="txtEMail" runat="server" /></td></tr>
  <tr><td>地址</td><td><asp:TextBox ID="txtaddress" runat="server" /></td></tr>
  <tr><td>备注</td><td><asp:TextBox ID="txtremark" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
  <tr><td colspan="2"><asp:Button ID="Button2" runat="server" Text="保存" OnClick="Button2_Click" /> <asp:Button ID="Button1" runat="server" Text="返回" CausesValidation="false" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
