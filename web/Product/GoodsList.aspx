<%@ Page Language="C#" Inherits="Product_GoodsList" %>
<%@ Register TagPrefix="uc" TagName="ucGoodsList" Src="~/Product/Ascx/ucGoodsList.ascx" %>
<html>
<head><title>货品档案</title>
<script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:ucGoodsList ID="ucGoodsList1" runat="server" />
</form>
</body>
</html>
