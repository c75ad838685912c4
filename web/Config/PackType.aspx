<%@ Page Language="C#" Inherits="Config_PackType" %>
<%@ Register TagPrefix="uc" TagName="BaseDataTree" Src="~/Config/BaseDataTree.ascx" %>
<%@ Register TagPrefix="kw" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>配件类型</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<kw:kPopupWin ID="KPopupWin1" runat="server" />
<uc:BaseDataTree ID="BaseDataTree1" runat="server" />
</form>
</body>
</html>
