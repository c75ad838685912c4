<%@ Page Language="C#" Inherits="Buy_ASCX_SelectOnlyPro1" %>
<%@ Register TagPrefix="uc" TagName="ProSelectDetail" Src="~/Ascx/ProSelectDetail.ascx" %>
<html>
<head><title>选择货品</title>
<script type="text/javascript" src="../../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:ProSelectDetail ID="ProSelectDetail1" runat="server" />
</form>
</body>
</html>
