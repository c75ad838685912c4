<%@ Page Language="C#" Inherits="Product_ProductShow" AutoEventWireup="false" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>货品档案</title></head>
<body>
<form id="Form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" /></h3>
<table>
<tr><td>编号</td><td><asp:Label ID="lblGoodsCode" runat="server" /></td><td>名称</td><td><asp:Label ID="lblGoodsName" runat="server" /></td></tr>
<tr><td>类别</td><td><asp:Label ID="lblClass" runat="server" /></td><td>类型</td><td><asp:Label ID="lblProcType" runat="server" /></td></tr>
<tr><td>型号</td><td><asp:Label ID="lblModel" runat="server" /></td><td>规格</td><td><asp:Label ID="lblSpec" runat="server" /></td></tr>
<tr><td>颜色</td><td><asp:Label ID="lblColor" runat="server" /></td><td>单位</td><td><asp:Label ID="lblUnit" runat="server" /></td></tr>
<tr><td>单价</td><td><asp:Label ID="lblPrice" runat="server" /></td><td>进价</td><td><asp:Label ID="lblBuyPrice" runat="server" /></td></tr>
<tr><td>库存</td><td><asp:Label ID="lblStoreNums" runat="server" /></td><td>备注</td><td><asp:Label ID="lblMemo" runat="server" /></td></tr>
</table>
<asp:DataGrid ID="dgStore" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundColumn DataField="HouseName" HeaderText="仓库" />
    <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存" DataFormatString="{0:0.##}" />
  </Columns>
</asp:DataGrid>
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
