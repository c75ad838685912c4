<%@ Page Language="C#" Inherits="Config_DataClear" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<html>
<head><title>业务数据清理</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table>
  <tr><td colspan="2"><b>业务数据清理</b></td></tr>
  <tr><td>清空此日期以前的业务数据</td><td><cc:DatePicker ID="dpStartTime" runat="server" /></td></tr>
  <tr><td colspan="2">
    <xi:MouseImage ID="btnSure" runat="server" AlternateText="确定" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
