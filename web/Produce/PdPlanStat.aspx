<%@ Page Language="C#" Inherits="Produce_PdPlanStat" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产物料能力分析</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<h4><asp:Label ID="lbTitle" runat="server" /></h4>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="物料编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="物料名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="GoodsID" Visible="false" />
    <asp:BoundColumn DataField="Number" HeaderText="需求数量" />
    <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存数量" />
    <asp:BoundColumn DataField="GoodsType" Visible="false" />
    <asp:TemplateColumn HeaderText="类型"><ItemTemplate><asp:Label ID="lblGoodsType" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="库存"><ItemTemplate><asp:Label ID="lbStorage" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<fieldset><legend>请购</legend>
<table>
  <tr>
    <td>采购单号</td><td><asp:TextBox ID="txSheetNo" runat="server" /></td>
    <td>请购部门</td><td><asp:DropDownList ID="ddlDept" runat="server" /></td>
    <td>请购人</td><td><asp:TextBox ID="txBuyMan" runat="server" /></td>
    <td>请购日期</td><td><asp:TextBox ID="txBuyDate" runat="server" /></td>
  </tr>
  <tr>
    <td>制单人</td><td><asp:TextBox ID="txTableMan" runat="server" /></td>
    <td>制单日期</td><td><asp:TextBox ID="txTableDate" runat="server" /></td>
  </tr>
</table>
<kc:xMouseImage ID="btnBuyApply" runat="server" AlternateText="请购" />
<img alt="关闭" onclick="window.close();" />
</fieldset>
</form>
</body>
</html>
