<%@ Page Language="C#" Inherits="AdminCenter_NewDoc" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>收到的公文</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<asp:ImageButton ID="btnWaitRev" runat="server" AlternateText="未签收" />
<asp:ImageButton ID="btnAlreadyRev" runat="server" AlternateText="已签收" />
<asp:ImageButton ID="btnAllDoc" runat="server" AlternateText="所有公文" />
<asp:ImageButton ID="btnbmgw" runat="server" AlternateText="部门公文" /><br />
文号 <asp:TextBox ID="txNO" runat="server" Width="80" />
标题 <asp:TextBox ID="txTitle" runat="server" Width="120" />
主送 <asp:TextBox ID="txObject" runat="server" Width="100" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="搜索" />
<input type="hidden" id="txTemp" runat="server" /><input type="hidden" id="txReturn" runat="server" /><input type="hidden" id="txdep" runat="server" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="RevID" HeaderText="序号" />
    <asp:BoundColumn DataField="DocNo" HeaderText="文号" />
    <asp:BoundColumn DataField="Title" HeaderText="标题" />
    <asp:BoundColumn DataField="Object" HeaderText="主送" />
    <asp:BoundColumn DataField="SendName" HeaderText="发文人" />
    <asp:TemplateColumn HeaderText="发文单位"><ItemTemplate><asp:Label ID="labSendCom" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="SendTime" HeaderText="发文时间" />
    <asp:BoundColumn DataField="RevTime" Visible="false" />
    <asp:TemplateColumn HeaderText="签收时间"><ItemTemplate><asp:Label ID="labRevTime" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:TemplateColumn HeaderText="签收"><ItemTemplate><asp:Label ID="labRev" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="RevID" Visible="false" />
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
</form>
</body>
</html>
