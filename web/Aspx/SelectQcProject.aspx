<%@ Page Language="C#" Inherits="Aspx_SelectQcProject" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>选择货品类别</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<ie:TreeView ID="TreeView1" runat="server" />
<asp:Button ID="btnOK" runat="server" Text="确定" />
<asp:Button ID="btnCanel" runat="server" Text="取消" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
