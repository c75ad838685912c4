<%@ Page Language="C#" Inherits="Ascx_cwSelectStoreroom" %>
<%@ Register TagPrefix="uc" TagName="TreeView" Src="~/Config/TreeView.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>选择仓库</title></head>
<body>
<form id="Form1" runat="server">
<h4>选择<asp:Label ID="lblTitle" runat="server" /></h4>
<uc:TreeView ID="tvStoreroom" runat="server" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
