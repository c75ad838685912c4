<%@ Page Language="C#" Inherits="Ascx_cwSelProcStoreBatchNO" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>选择批号</title></head>
<body>
<form id="Form1" runat="server">
<table>
<tr><td>仓库</td><td><asp:Label ID="lblStoreHouse" runat="server" /></td><td>货品</td><td><asp:Label ID="lblGoodsName" runat="server" /></td></tr>
<tr><td>规格</td><td><asp:Label ID="lblSpec" runat="server" /></td><td>库存</td><td><asp:Label ID="lblStoreNums" runat="server" /></td></tr>
</table>
<asp:DataGrid ID="dgBatchNO" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="BatchNO" HeaderText="批号" />
    <asp:BoundColumn DataField="StoreNums" HeaderText="结存数量" DataFormatString="{0:0.##}" />
  </Columns>
</asp:DataGrid>
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
