<%@ Control Language="C#" Inherits="Customer_Ascx_ShowInfo" %>
<%@ Register TagPrefix="uc" TagName="CustInfo" Src="~/Customer/Ascx/CustInfo.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<uc:CustInfo ID="CustInfo1" runat="server" />
<table>
  <tr><td colspan="4"><b><asp:Label ID="Label2" runat="server" /></b><span style="display:none"><asp:Label ID="Label1" runat="server" /></span></td></tr>
  <tr><td><asp:Label ID="LabMange1" runat="server" />编号</td><td><asp:Label ID="CutCoding" runat="server" /></td>
      <td><asp:Label ID="LabMange2" runat="server" />简称</td><td><asp:Label ID="CutShort" runat="server" /></td></tr>
  <tr><td><asp:Label ID="LabMange3" runat="server" />全称</td><td><asp:Label ID="CutFullName" runat="server" /></td>
      <td>区域</td><td><asp:Label ID="CutAreaName" runat="server" /></td></tr>
  <tr><td>部门</td><td><asp:Label ID="CutSectorName" runat="server" /></td>
      <td><asp:Label ID="LabMange4" runat="server" />类别</td><td><asp:Label ID="CutTypeName" runat="server" /></td></tr>
  <tr><td>运输方式</td><td><asp:Label ID="CutWayName" runat="server" /></td><td>业务员</td><td><asp:Label ID="CutClerkName" runat="server" /></td></tr>
  <tr><td>法人代表</td><td><asp:Label ID="CutChinaMan" runat="server" /></td><td>法人手机</td><td><asp:Label ID="CutChinaManSJ" runat="server" /></td></tr>
  <tr><td>联系人</td><td><asp:Label ID="CutManageMan" runat="server" /></td><td>联系人手机</td><td><asp:Label ID="CutManageManSJ" runat="server" /></td></tr>
  <tr><td>电话1</td><td><asp:Label ID="CutRegularCall" runat="server" /></td><td>电话2</td><td><asp:Label ID="CutStandCall" runat="server" /></td></tr>
  <tr><td>E-mail</td><td><asp:Label ID="CutEMail" runat="server" /></td><td>邮编</td><td><asp:Label ID="CutYB" runat="server" /></td></tr>
  <tr><td>传真</td><td><asp:Label ID="CutFox" runat="server" /></td><td>网址</td><td><asp:Label ID="CutHttp" runat="server" /></td></tr>
  <tr><td>联系地址</td><td><asp:Label ID="CutAddress" runat="server" /></td><td>送货地址</td><td><asp:Label ID="CutGetAddress" runat="server" /></td></tr>
  <tr><td>开户银行</td><td><asp:Label ID="CutOpenYY" runat="server" /></td><td>银行账号</td><td><asp:Label ID="CutYYUser" runat="server" /></td></tr>
  <tr><td>税号</td><td><asp:Label ID="CutLSNum" runat="server" /></td><td>客户类型</td><td><asp:Label ID="CustType1" runat="server" /></td></tr>
  <tr><td>信用天数</td><td><asp:Label ID="CreditNumDay" runat="server" /></td><td>信用额度</td><td><asp:Label ID="CreditNumMoney" runat="server" /></td></tr>
  <tr><td>订货时间</td><td><asp:TextBox ID="tbIndentTime" runat="server" ReadOnly="true" /></td><td>备注</td><td><asp:Label ID="CutContent" runat="server" /></td></tr>
  <tr><td colspan="4"><xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" /></td></tr>
</table>
