<%@ Page Language="C#" Inherits="erp.M_membercard.membercardType" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>会员卡类别</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="lblGoodsType1" runat="server" Text="会员卡类别" /> <asp:Label ID="lblOperation" runat="server" /> <asp:Label ID="lblGoodsType2" runat="server" />
<span style="display:none"><asp:Label ID="lbPower" runat="server" /><asp:Label ID="ST" runat="server" /><asp:Label ID="MT" runat="server" /><asp:TextBox ID="Type" runat="server" /></span>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="cardid" Width="100%">
  <Columns>
    <asp:ButtonColumn CommandName="Select" Text="选择" HeaderText="选择" />
    <asp:BoundColumn DataField="cardid" HeaderText="编号" />
    <asp:BoundColumn DataField="cardway" HeaderText="类别" />
    <asp:BoundColumn DataField="discount" HeaderText="折扣" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="remark" HeaderText="备注" />
  </Columns>
</asp:DataGrid>
<xi:MouseImage ID="btnSave" runat="server" AlternateText="新增" />
<xi:MouseImage ID="btnupdate" runat="server" AlternateText="修改" />
<xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" OnClientClick="return confirm('确定要删除？');" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" OnClientClick="window.close();return false;" />
</form>
</body>
</html>
