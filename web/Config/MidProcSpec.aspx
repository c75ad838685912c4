<%@ Page Language="C#" Inherits="Config_MidProcSpec" %>
<%@ Register TagPrefix="uc" TagName="ProcBaseData" Src="~/Config/ProcBaseData.ascx" %>
<%@ Register TagPrefix="kw" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>半成品规格</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<kw:kPopupWin ID="KPopupWin1" runat="server" />
<uc:ProcBaseData ID="ProcBaseData1" runat="server" />
</form>
</body>
</html>
