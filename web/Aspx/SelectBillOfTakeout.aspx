<%@ Page Language="C#" Inherits="Aspx_SelectBillOfTakeout" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>选择出库单明细</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txID" runat="server" />
<table>
<tr>
  <td>出库单号</td><td><asp:TextBox ID="txNO" runat="server" Width="100" /></td>
  <td>货品类型</td><td><asp:DropDownList ID="ddlGoodType" runat="server">
    <asp:ListItem Value="">全部</asp:ListItem><asp:ListItem>原材料</asp:ListItem><asp:ListItem>半成品</asp:ListItem><asp:ListItem>产品</asp:ListItem></asp:DropDownList></td>
  <td>出库类型</td><td><asp:DropDownList ID="ddlOutType" runat="server">
    <asp:ListItem Value="">全部</asp:ListItem><asp:ListItem>正常出库</asp:ListItem><asp:ListItem>退货出库</asp:ListItem><asp:ListItem>盘亏出库</asp:ListItem><asp:ListItem>领料出库</asp:ListItem></asp:DropDownList></td>
  <td><asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" /></td>
</tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="10">
  <Columns>
    <asp:BoundColumn DataField="BillNO" HeaderText="出库单号" />
    <asp:BoundColumn DataField="BillOfTakeoutID" Visible="false" />
    <asp:BoundColumn DataField="TakeoutEmpName" HeaderText="经手人" />
    <asp:BoundColumn DataField="TakeoutTime" HeaderText="出库日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="Storer" HeaderText="仓管员" />
    <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:TemplateColumn HeaderText="货品类型"><ItemTemplate><asp:Label ID="labGoodsType" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="GoodsType" Visible="false" />
    <asp:TemplateColumn HeaderText="出库类型"><ItemTemplate><asp:Label ID="labOutType" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="TakeoutType" Visible="false" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="labStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="Status" Visible="false" />
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kDataGrid ID="KDataGrid2" runat="server" AutoGenerateColumns="false" PageSize="5">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:Label ID="lbchoice" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="GoodsCode" HeaderText="货品编号" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="pNo" HeaderText="批号" />
    <asp:BoundColumn DataField="OutNums" HeaderText="数量" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
  </Columns>
</kc:kDataGrid>
<asp:ImageButton ID="btnOk" runat="server" AlternateText="确定" />
<input type="button" value="关闭" onclick="window.close()" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
