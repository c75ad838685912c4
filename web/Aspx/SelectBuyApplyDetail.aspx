<%@ Page Language="C#" Inherits="CrystalReportWeb2005.aspx.Aspx_SelectBuyApplyDetail" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>选择采购申请明细</title><base target="_self" /><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txID" runat="server" />
申请单号 <asp:TextBox ID="txSheetNo" runat="server" Width="100" />
申请日期 <asp:TextBox ID="txDate" runat="server" Width="90" />
状态 <asp:DropDownList ID="ddlStatus" runat="server">
  <asp:ListItem Text="所有的" /><asp:ListItem Text="未审核" /><asp:ListItem Text="已审核" />
</asp:DropDownList>
<asp:ImageButton ID="tbSerch" runat="server" AlternateText="查询" />
<table width="100%"><tr><td valign="top" width="45%">
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="申请单号" />
    <asp:BoundColumn DataField="SheetID" Visible="false" />
    <asp:BoundColumn DataField="ApplyTime" HeaderText="申请日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="BuyReason" HeaderText="采购原因" />
    <asp:BoundColumn DataField="DeptName" HeaderText="申请部门" />
    <asp:BoundColumn DataField="ApplyPerson" HeaderText="申请人" />
    <asp:BoundColumn DataField="TablePerson" HeaderText="制单人" />
    <asp:BoundColumn DataField="WriteTime" HeaderText="制单日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="CheckPerson" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckTime" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="TotalMoney" HeaderText="总金额" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
</td><td valign="top">
<kc:kDataGrid ID="KDataGrid2" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:Label ID="lbchoice" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="GoodsNo" HeaderText="编号" />
    <asp:BoundColumn DataField="Goodsname" HeaderText="名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" />
    <asp:BoundColumn DataField="UseNumber" HeaderText="请购数量" />
    <asp:BoundColumn DataField="Number" HeaderText="采购数量" />
    <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存" />
    <asp:BoundColumn DataField="Moneys" HeaderText="金额" />
  </Columns>
</kc:kDataGrid>
</td></tr></table>
<input type="button" value="关闭" onclick="window.close();" />
</form>
</body>
</html>
