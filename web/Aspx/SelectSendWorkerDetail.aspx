<%@ Page Language="C#" Inherits="CrystalReportWeb2005.aspx.Aspx_SelectSendWorkerDetail" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>选择派工单明细</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txtype" runat="server" />
<table>
<tr>
  <td>派工单号</td><td><asp:TextBox ID="txWorkNo" runat="server" Width="90" /></td>
  <td>班组</td><td><asp:TextBox ID="txClassName" runat="server" Width="90" /><asp:TextBox ID="txClassNO" runat="server" style="display:none" /></td>
  <td>产品批号</td><td><asp:TextBox ID="txPNO" runat="server" Width="90" /></td>
  <td>状态</td><td><asp:DropDownList ID="ddlStatus" runat="server">
    <asp:ListItem>所有的</asp:ListItem><asp:ListItem>未审核</asp:ListItem><asp:ListItem>已审核</asp:ListItem>
    <asp:ListItem>已生成领料单</asp:ListItem><asp:ListItem>正在生产</asp:ListItem><asp:ListItem>已完成</asp:ListItem>
    <asp:ListItem>已质检</asp:ListItem><asp:ListItem>已生成入库单</asp:ListItem></asp:DropDownList></td>
  <td><asp:ImageButton ID="btnSerch" runat="server" AlternateText="查询" /></td>
</tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="10">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="派工单号" />
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "SheetID") is System.DBNull ? "" : "<input type='radio' name='RadID1' value='" + DataBinder.Eval(Container.DataItem, "SheetID") + "' onclick=\"document.getElementById('btnOnClick').click()\" />" %></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="SheetID" Visible="false" />
    <asp:BoundColumn DataField="PNO" HeaderText="产品批号" />
    <asp:BoundColumn DataField="StartTime" HeaderText="开工日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="FinishTime" HeaderText="完工日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="TablePerson" HeaderText="制单人" />
    <asp:BoundColumn DataField="SuperPerson" HeaderText="负责人" />
    <asp:BoundColumn DataField="TotalMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<asp:Button ID="btnOnClick" runat="server" Text="查看明细" />
<kc:kDataGrid ID="Kdatagrid2" runat="server" AutoGenerateColumns="false" PageSize="5">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:Label ID="lblchoice" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="ProductNo" HeaderText="产品编号" />
    <asp:BoundColumn DataField="ProductName" HeaderText="产品名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:BoundColumn DataField="Number" HeaderText="数量" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="PNO" HeaderText="批号" />
  </Columns>
</kc:kDataGrid>
<asp:Panel ID="SelectPanel" runat="server" Visible="false">
  <input type="checkbox" onclick="var c=document.getElementsByName('chkID');for(var i=0;i<c.length;i++)c[i].checked=this.checked;" />全选
</asp:Panel>
<asp:ImageButton ID="btnOk" runat="server" AlternateText="确定" />
<input type="button" value="关闭" onclick="window.close()" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
