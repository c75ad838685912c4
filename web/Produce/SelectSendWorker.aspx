<%@ Page Language="C#" Inherits="Produce_SelectSendWorker" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>选择派工单</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<table>
<tr>
  <td>派工单号</td><td><asp:TextBox ID="txWorkNo" runat="server" Width="90" /></td>
  <td>计划单号</td><td><asp:TextBox ID="txPlanNo" runat="server" Width="90" /></td>
  <td>班组</td><td><asp:TextBox ID="txClassName" runat="server" Width="90" /></td>
  <td>产品批号</td><td><asp:TextBox ID="txPNO" runat="server" Width="90" /></td>
  <td><asp:ImageButton ID="btnSerch" runat="server" AlternateText="查询" /></td>
</tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="15">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:Label ID="lblchoice" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="SheetID" Visible="false" />
    <asp:BoundColumn DataField="SheetNo" HeaderText="派工单号" />
    <asp:BoundColumn DataField="PlanNO" HeaderText="计划单号" />
    <asp:BoundColumn DataField="RecordTime" HeaderText="制单日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="StartTime" HeaderText="开工日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="FinishTime" HeaderText="完工日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="TablePerson" HeaderText="制单人" />
    <asp:BoundColumn DataField="SuperPerson" HeaderText="负责人" />
    <asp:BoundColumn DataField="ClassName" HeaderText="班组" />
    <asp:BoundColumn DataField="PNO" HeaderText="产品批号" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="CheckPerson" HeaderText="审核人" />
    <asp:BoundColumn DataField="TotalMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<asp:ImageButton ID="btnOk" runat="server" AlternateText="确定" />
<input type="button" value="关闭" onclick="window.close()" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
