<%@ Page Language="C#" Inherits="AdminCenter_ReInfo" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>公文回复</title><script src="../js/common.js"></script>
<script type="text/javascript">
function AnswerClick() {
  var r = fnOpenModWinM('../Css/modalWin.htm?page=../AdminCenter/Answer.aspx?revid=' + document.all.txRevID.value, 'Answer');
  afterDialog(r, 'txReturn');
  return false;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" /><input type="hidden" id="txRevID" runat="server" /><input type="hidden" id="txDocID" runat="server" /><input type="hidden" id="txReturn" runat="server" />
文号 <asp:TextBox ID="txNo" runat="server" ReadOnly="true" /> 标题 <asp:TextBox ID="txDocTitle" runat="server" ReadOnly="true" Width="300" />
<asp:Button ID="btnAnswer" runat="server" Text="回复" OnClientClick="return AnswerClick();" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="ReID" HeaderText="序号" />
    <asp:BoundColumn DataField="ReTime" HeaderText="回复时间" />
    <asp:BoundColumn DataField="RePersonName" HeaderText="回复人" />
    <asp:BoundColumn DataField="Content" Visible="false" />
    <asp:TemplateColumn HeaderText="单位"><ItemTemplate><asp:Label ID="labAnswerCom" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="内容"><ItemTemplate><asp:Label ID="labContent" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="Attach" Visible="false" />
    <asp:TemplateColumn HeaderText="附件"><ItemTemplate><asp:Label ID="labAttach" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<input type="button" value="关闭" onclick="window.close();" />
</form>
</body>
</html>
