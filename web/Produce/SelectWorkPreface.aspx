<%@ Page Language="C#" Inherits="Produce_SelectWorkPreface" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>选择工序</title><base target="_self" /><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
工序编号 <asp:TextBox ID="txPrefaceNO" runat="server" Width="100" />
工序名称 <asp:TextBox ID="txPrefaceName" runat="server" Width="100" />
<asp:ImageButton ID="SearchImageButton" runat="server" AlternateText="查询" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="WorkNo" HeaderText="工序编号" />
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "WorkID") is System.DBNull ? "" : "<input type='checkbox' name='chkID' value='" + DataBinder.Eval(Container.DataItem, "WorkID") + "' />" %></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="WorkName" HeaderText="工序名称" />
    <asp:BoundColumn DataField="WorkCenter" HeaderText="工作中心" />
    <asp:BoundColumn DataField="LineupTime" HeaderText="排队时间" />
    <asp:BoundColumn DataField="PreparTime" HeaderText="准备时间" />
    <asp:BoundColumn DataField="WaitTime" HeaderText="等待时间" />
    <asp:BoundColumn DataField="ProcessTime" HeaderText="加工时间" />
    <asp:BoundColumn DataField="Conveyancetime" HeaderText="传送时间" />
    <asp:BoundColumn DataField="Keywork" HeaderText="关键工序" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<input type="checkbox" onclick="var c=document.getElementsByName('chkID');for(var i=0;i<c.length;i++)c[i].checked=this.checked;" />全选
<asp:ImageButton ID="OkImageButton" runat="server" AlternateText="确定" />
<input type="button" value="关闭" onclick="window.close();" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="240" />
</form>
</body>
</html>
