<%@ Page Language="C#" Inherits="Config_MaterielSpec" %>
<%@ Register TagPrefix="uc" TagName="ProcBaseData" Src="~/Config/ProcBaseData.ascx" %>
<html>
<head><title>原材料规格</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:ProcBaseData ID="ProcBaseData1" runat="server" />
</form>
</body>
</html>
