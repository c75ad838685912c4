<%@ Page Language="C#" Inherits="QualityCheck_Index" %>
<html>
<head><title>质量检验</title></head>
<body>
<form id="Form1" runat="server">
<h3>质量检验</h3>
<a href="QualityStandard.aspx">质量检测标准</a><br />
<a href="QualityRecordView.aspx">质量检验报告</a>
</form>
</body>
</html>
