<%@ Page Language="C#" Inherits="M_membercard_cardMaterial" AutoEventWireup="false" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>会员卡资料</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="lblGoodsType1" runat="server" Text="会员卡资料" /> <asp:Label ID="lblOperation" runat="server" /> <asp:Label ID="lblGoodsType2" runat="server" />
<span style="display:none"><asp:Label ID="lbPower" runat="server" /><asp:Label ID="ST" runat="server" /><asp:Label ID="MT" runat="server" /><asp:TextBox ID="Type" runat="server" /></span>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="id" Width="100%">
  <Columns>
    <asp:ButtonColumn CommandName="Select" Text="选择" HeaderText="选择" />
    <asp:BoundColumn DataField="Membernumber" HeaderText="会员卡号" />
    <asp:BoundColumn DataField="Membername" HeaderText="会员姓名" />
    <asp:BoundColumn DataField="cardway" HeaderText="卡类别" />
    <asp:BoundColumn DataField="discount" HeaderText="折扣" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="tel" HeaderText="电话" />
    <asp:BoundColumn DataField="RunCondition" HeaderText="状态" />
    <asp:BoundColumn DataField="Availabilitydate" HeaderText="生效日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="Closingdate" HeaderText="截止日期" DataFormatString="{0:yyyy-MM-dd}" />
  </Columns>
</asp:DataGrid>
<xi:MouseImage ID="btnSave" runat="server" AlternateText="新增" />
<xi:MouseImage ID="btnupdate" runat="server" AlternateText="修改" />
<xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" OnClientClick="return confirm('确定要删除？');" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" OnClientClick="window.close();return false;" />
</form>
</body>
</html>
