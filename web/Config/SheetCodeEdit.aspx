<%@ Page Language="C#" Inherits="Config_SheetCodeEdit" %>
<%@ Register TagPrefix="ix" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>单据编码</title>
<base target="_self" />
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<ix:kPopupWin ID="KPopupWin1" runat="server" />
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<input type="hidden" id="txSheetType" runat="server" />
<table>
  <tr><td colspan="2"><b>单据编码</b></td></tr>
  <tr><td>单据名称</td><td><asp:TextBox ID="txSheetName" runat="server" />
    <input type="button" id="btnSelect" runat="server" value="选择" onclick="var t=prompt('单据类型（编号）',document.getElementById('txSheetType').value);if(t!=null)document.getElementById('txSheetType').value=Trim(t);" /></td></tr>
  <tr><td>编码</td><td><asp:TextBox ID="txCode" runat="server" /></td></tr>
  <tr><td>备注</td><td><asp:TextBox ID="txMemo" runat="server" TextMode="MultiLine" /></td></tr>
  <tr><td colspan="2">
    <asp:ImageButton ID="SaveImageButton" runat="server" AlternateText="保存" />
    <input type="button" value="关闭" onclick="window.close();" />
  </td></tr>
</table>
</form>
</body>
</html>
