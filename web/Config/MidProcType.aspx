<%@ Page Language="C#" Inherits="Config_MidProcType" %>
<%@ Register TagPrefix="uc" TagName="BaseDataTree" Src="~/Config/BaseDataTree.ascx" %>
<html>
<head><title>半成品类型</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BaseDataTree ID="BaseDataTree1" runat="server" />
</form>
</body>
</html>
