<%@ Page Language="C#" Inherits="CrystalReportWeb2005.aspx.Aspx_SelectComp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>选择公司</title><base target="_self" /><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<ie:TreeView ID="TreeView1" runat="server" AutoPostBack="true" />
<asp:Button ID="btnOK" runat="server" Text="确定" />
<asp:Button ID="btnCanel" runat="server" Text="取消" />
</form>
</body>
</html>
