<%@ Page Language="C#" Inherits="AdminCenter_DocMain" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>我的公文</title><script src="../js/common.js"></script>
<script type="text/javascript">
function NewDoc() {
  var r = fnOpenModWinL1('../Css/modalWin.htm?page=../AdminCenter/SendDoc.aspx', 'SendDoc');
  afterDialog(r, 'txSend');
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<asp:ImageButton ID="btnDraft" runat="server" AlternateText="草稿箱" />
<asp:ImageButton ID="btnSendDoc" runat="server" AlternateText="已发公文" />
<asp:ImageButton ID="btnAllDoc" runat="server" AlternateText="所有公文" />
<input type="button" value="撰写公文" onclick="NewDoc()" /><br />
文号 <asp:TextBox ID="txNO" runat="server" Width="80" />
标题 <asp:TextBox ID="txTitle" runat="server" Width="120" />
主送 <asp:TextBox ID="txObject" runat="server" Width="100" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="搜索" />
<input type="hidden" id="txDocHead" runat="server" /><input type="hidden" id="txSend" runat="server" /><input type="hidden" id="txTemp" name="txTemp" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="DocID" HeaderText="选择" DataFormatString="&lt;input type=checkbox name=chkID value={0}&gt;" />
    <asp:BoundColumn DataField="DocID" HeaderText="序号" />
    <asp:BoundColumn DataField="DocNo" HeaderText="文号" />
    <asp:BoundColumn DataField="Title" HeaderText="标题" />
    <asp:BoundColumn DataField="Object" HeaderText="主送" />
    <asp:BoundColumn DataField="SendName" HeaderText="拟稿人" />
    <asp:BoundColumn DataField="WriteTime" HeaderText="时间" />
    <asp:BoundColumn DataField="sType" Visible="false" />
    <asp:TemplateColumn HeaderText="类型"><ItemTemplate><asp:Label ID="labType" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="DocID" Visible="false" />
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" />
</form>
</body>
</html>
