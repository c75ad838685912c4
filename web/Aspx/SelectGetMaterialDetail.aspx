<%@ Page Language="C#" Inherits="CrystalReportWeb2005.aspx.Aspx_SelectGetMaterialDetail" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>选择领料单明细</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<table>
<tr>
  <td>领料单号</td><td><asp:TextBox ID="number" runat="server" Width="100" /></td>
  <td>状态</td><td><asp:DropDownList ID="ddlStatus" runat="server">
    <asp:ListItem>所有的</asp:ListItem><asp:ListItem>未审核</asp:ListItem><asp:ListItem>已审核</asp:ListItem></asp:DropDownList></td>
  <td><asp:ImageButton ID="SearchImageButton" runat="server" AlternateText="查询" /></td>
</tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="10">
  <Columns>
    <asp:BoundColumn DataField="BillNO" HeaderText="领料单号" />
    <asp:BoundColumn DataField="BillOfTakeoutID" Visible="false" />
    <asp:BoundColumn DataField="pNo" HeaderText="产品批号" />
    <asp:BoundColumn DataField="ClassName" HeaderText="班组" />
    <asp:BoundColumn DataField="SendNo" HeaderText="派工单号" />
    <asp:BoundColumn DataField="MakeBillMan" HeaderText="制单人" />
    <asp:BoundColumn DataField="MakeBillDate" HeaderText="制单日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
    <asp:BoundColumn DataField="TakeoutType" Visible="false" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:TemplateColumn HeaderText="领料类型"><ItemTemplate><asp:Label ID="lblTakeout" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kDataGrid ID="Kdatagrid2" runat="server" AutoGenerateColumns="false" PageSize="5">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:Label ID="lblchoice" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="GoodsCode" HeaderText="物料编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="物料名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="OutNums" HeaderText="领用数量" DataFormatString="{0:0.####}" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
  </Columns>
</kc:kDataGrid>
<asp:ImageButton ID="btnOk" runat="server" AlternateText="确定" />
<input type="button" value="关闭" onclick="window.close()" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
