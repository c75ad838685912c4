<%@ Page Language="C#" Inherits="AdminCenter_Answer" %>
<html>
<head><title>回复公文</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server" enctype="multipart/form-data">
<input type="hidden" id="txTemp" runat="server" /><input type="hidden" id="txAttach" runat="server" />
<table>
  <tr><td>文号</td><td><asp:TextBox ID="txDocNO" runat="server" ReadOnly="true" /></td><td>标题</td><td><asp:TextBox ID="txTitle" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>回复人</td><td><asp:TextBox ID="txName" runat="server" ReadOnly="true" /></td><td>单位</td><td><asp:TextBox ID="txUnit" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>回复时间</td><td><asp:TextBox ID="txReTime" runat="server" ReadOnly="true" /></td><td id="TDDep1" runat="server">部门</td><td id="TDDep2" runat="server"></td></tr>
  <tr><td>回复内容</td><td colspan="3"><asp:TextBox ID="txAnswerContent" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></td></tr>
  <tr><td>附件</td><td colspan="3"><input type="file" id="file" runat="server" /> <asp:Button ID="btnUpfile" runat="server" Text="上传" /> <asp:Label ID="lbImg" runat="server" /></td></tr>
  <tr><td colspan="4"><asp:ImageButton ID="btnSend" runat="server" AlternateText="发送" /> <asp:ImageButton ID="btcolse" runat="server" AlternateText="关闭" /></td></tr>
</table>
</form>
</body>
</html>
