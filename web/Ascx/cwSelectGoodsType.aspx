<%@ Page Language="C#" Inherits="Ascx_cwSelectGoodsType" %>
<%@ Register TagPrefix="uc" TagName="TreeView" Src="~/Config/TreeView.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>选择类别</title></head>
<body>
<form id="Form1" runat="server">
<h4>选择<asp:Label ID="lblTitle" runat="server" />类别</h4>
<uc:TreeView ID="tvGoodsType" runat="server" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
