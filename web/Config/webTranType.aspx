<%@ Page Language="C#" Inherits="Config_webTranType" %>
<%@ Register TagPrefix="uc" TagName="BaseData" Src="~/Config/BaseData.ascx" %>
<html>
<head><title>运输方式</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BaseData ID="BaseData1" runat="server" />
</form>
</body>
</html>
