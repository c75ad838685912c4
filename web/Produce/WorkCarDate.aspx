<%@ Page Language="C#" Inherits="Produce_WorkCarDate" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>车间日历</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function OpenLog(id) {
  var r = fnOpenModWinSize('../Css/modalWin.htm?page=../Produce/WorkCarDateLog.aspx' + (id ? '?ID=' + id : ''), '', 650, 500);
  afterDialog(r, 'txDbClick');
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="inputTemp" runat="server" />
<input type="hidden" id="txDbClick" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table width="100%">
<tr>
  <td valign="top" width="50%">
    <asp:Label ID="lblToday" runat="server" /><br />
    <asp:Button ID="btnUpYear" runat="server" Text="上一年" />
    <asp:Button ID="btnUpMonth" runat="server" Text="上一月" />
    <asp:Button ID="btnDoMonth" runat="server" Text="下一月" />
    <asp:Button ID="btnDoYear" runat="server" Text="下一年" />
    <asp:Panel ID="pCalendar" runat="server" />
    今天的任务单：<asp:Label ID="lblWork" runat="server" />
  </td>
  <td valign="top">
    完工日期 <kc:kCalendar ID="txStartTime" runat="server" Width="90" /> 至 <kc:kCalendar ID="txEndTime" runat="server" Width="90" />
    <h4>班组任务</h4>
    <kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="15">
      <Columns>
        <asp:BoundColumn DataField="SheetNo" HeaderText="派工单号" />
        <asp:BoundColumn DataField="SheetID" Visible="false" />
        <asp:BoundColumn DataField="PNO" HeaderText="产品批号" />
        <asp:BoundColumn DataField="StartTime" HeaderText="开工日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="FinishTime" HeaderText="完工日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="ClassName" HeaderText="班组" />
        <asp:BoundColumn DataField="SuperPerson" HeaderText="负责人" />
        <asp:BoundColumn DataField="Status" Visible="false" />
        <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:ButtonColumn CommandName="Start" Text="开工" ButtonType="PushButton" />
        <asp:ButtonColumn CommandName="End" Text="完工" ButtonType="PushButton" />
      </Columns>
    </kc:kDataGrid>
    <kc:kProcPage ID="KProcPage1" runat="server" />
    <h4>提醒 <input type="button" value="新增提醒" onclick="OpenLog('')" /></h4>
    <kc:kDataGrid ID="KDataGrid2" runat="server" AutoGenerateColumns="false" PageSize="5">
      <Columns>
        <asp:BoundColumn DataField="EmpNo" HeaderText="员工编号" />
        <asp:BoundColumn DataField="DayID" Visible="false" />
        <asp:BoundColumn DataField="CallDate" HeaderText="提醒日期" DataFormatString="{0:yyyy-M-d}" />
        <asp:BoundColumn DataField="Readme" HeaderText="内容" />
        <asp:BoundColumn DataField="WriteDate" HeaderText="填写日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:ButtonColumn CommandName="Delete" Text="删除" ButtonType="PushButton" />
      </Columns>
    </kc:kDataGrid>
  </td>
</tr>
</table>
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
