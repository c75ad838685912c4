<%@ Page Language="C#" Inherits="Aspx_SelectCarProject" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>选择车间</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txID" runat="server" />
<input type="hidden" id="txTemp" runat="server" />
<ie:TreeView ID="TreeView1" runat="server" />
<asp:Button ID="btnOK" runat="server" Text="确定" />
<asp:Button ID="btnCanel" runat="server" Text="取消" />
</form>
</body>
</html>
