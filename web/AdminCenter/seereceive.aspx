<%@ Page Language="C#" Inherits="AdminCenter_seereceive" %>
<html>
<head><title>查看公文</title><script src="../js/common.js"></script>
<script type="text/javascript">
function SeeAnswerClick() {
  fnOpenModWinL1('../Css/modalWin.htm?page=../AdminCenter/ReInfo.aspx?receiveAnswer=1&revid=' + document.all.txDocID.value, 'ReInfo');
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txDocID" runat="server" />
<table>
  <tr><td>公文头</td><td colspan="3"><asp:TextBox ID="txDocHead" runat="server" ReadOnly="true" Width="300" /></td></tr>
  <tr><td>文号</td><td><asp:TextBox ID="txDocumentNO" runat="server" ReadOnly="true" /></td><td>标题</td><td><asp:TextBox ID="txTitle" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>内容</td><td colspan="3"><asp:TextBox ID="txContent" runat="server" ReadOnly="true" TextMode="MultiLine" Rows="8" Columns="70" /></td></tr>
  <tr><td>附件</td><td colspan="3"><asp:Label ID="lbImg" runat="server" /></td></tr>
  <tr><td>发文人</td><td><asp:TextBox ID="txSendPerson" runat="server" ReadOnly="true" /></td><td>发文单位</td><td><asp:TextBox ID="txSendCom" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>发文时间</td><td><asp:TextBox ID="txSendTime" runat="server" ReadOnly="true" /></td>
      <td id="TDReceive" runat="server">签收时间</td><td><asp:TextBox ID="txRevTime" runat="server" ReadOnly="true" /></td></tr>
  <tr><td colspan="4"><img id="SeeAnswer" runat="server" alt="回复" src="../Images/answer.gif" onclick="SeeAnswerClick()" />
    <input type="button" value="关闭" onclick="window.close();" /></td></tr>
</table>
</form>
</body>
</html>
