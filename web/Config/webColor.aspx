<%@ Page Language="C#" Inherits="Config_webColor" %>
<%@ Register TagPrefix="uc" TagName="BaseData" Src="~/Config/BaseData.ascx" %>
<html>
<head><title>颜色</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BaseData ID="BaseData1" runat="server" />
</form>
</body>
</html>
