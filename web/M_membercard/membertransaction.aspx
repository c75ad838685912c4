<%@ Page Language="C#" Inherits="erp.M_membercard.membertransaction" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>会员卡交易</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="lblGoodsType1" runat="server" Text="会员卡交易" /> <asp:Label ID="lblOperation" runat="server" /> <asp:Label ID="lblGoodsType2" runat="server" />
<span style="display:none"><asp:Label ID="lbPower" runat="server" /><asp:Label ID="ST" runat="server" /><asp:Label ID="MT" runat="server" /><asp:TextBox ID="Type" runat="server" /></span><br />
日期 <asp:TextBox ID="txtdates" runat="server" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtdates" Operator="DataTypeCheck" Type="Date" ErrorMessage="日期格式不正确" Display="Dynamic" />
会员卡 <asp:TextBox ID="txtmcard" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtmcard" ValidationExpression="\d+" ErrorMessage="请输入数字" Display="Dynamic" />
<xi:MouseImage ID="btnupdate" runat="server" AlternateText="查询" />
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="dates" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="cardid" HeaderText="会员卡" />
    <asp:BoundColumn DataField="Category" HeaderText="交易类型" />
    <asp:BoundColumn DataField="Productid" HeaderText="产品" />
    <asp:BoundColumn DataField="num" HeaderText="数量" />
  </Columns>
</asp:DataGrid>
</form>
</body>
</html>
