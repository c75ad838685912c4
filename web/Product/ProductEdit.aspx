<%@ Page Language="C#" Inherits="Product_ProductEdit" AutoEventWireup="false" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>货品档案</title>
<script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" /></h3>
<table>
<tr><td>编号</td><td><asp:TextBox ID="txGoodsCode" runat="server" /></td><td>名称</td><td><asp:TextBox ID="txGoodsName" runat="server" /></td></tr>
<tr><td>类别</td><td colspan="3"><asp:TextBox ID="txClassName" runat="server" ReadOnly="true" /><asp:TextBox ID="txClassID" runat="server" style="display:none" />
  <input type="button" value="选择" onclick="var r=fnOpenModWinM('../Ascx/cwSelectGoodsType.aspx?GoodsType=<%= Request.QueryString["GoodsType"] %>','');if(r){var a=String(r).split(',');document.getElementById('txClassID').value=a[0];document.getElementById('txClassName').value=a[1];}" /></td></tr>
<tr><td>型号</td><td><asp:DropDownList ID="ddlModel" runat="server" /></td><td>规格</td><td><asp:DropDownList ID="ddlSpec" runat="server" /></td></tr>
<tr><td>颜色</td><td><asp:TextBox ID="txColor" runat="server" /></td><td>单位</td><td><asp:DropDownList ID="ddlUnit" runat="server" /></td></tr>
<tr><td>类型</td><td><asp:DropDownList ID="ddlProcType" runat="server"><asp:ListItem Value="0" Text="套件" /><asp:ListItem Value="1" Text="组件" /></asp:DropDownList></td>
  <td>单价</td><td><asp:TextBox ID="txPrice" runat="server" Text="0" /></td></tr>
<tr><td>进价</td><td><asp:TextBox ID="txBuyPrice" runat="server" Text="0" /></td><td>库存下限</td><td><asp:TextBox ID="txLowStore" runat="server" Text="0" /></td></tr>
<tr><td>库存上限</td><td><asp:TextBox ID="txUpperStore" runat="server" Text="0" /></td><td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td></tr>
</table>
<xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
