<%@ Page Language="C#" Inherits="Customer_BackPoint" %>
<%@ Register TagPrefix="uc" TagName="TreeView" Src="~/Config/TreeView.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>选择</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<b><asp:Label ID="Title" runat="server" /></b> <asp:Label ID="lbName" runat="server" /><br />
<uc:TreeView ID="TreeView1" runat="server" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
