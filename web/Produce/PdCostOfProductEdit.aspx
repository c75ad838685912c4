<%@ Page Language="C#" Inherits="Produce_PdCostOfProductEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产成本核算</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="lblMat" runat="server" />
<input type="hidden" id="lblMat1" runat="server" />
<input type="hidden" id="lblMat2" runat="server" />
<input type="hidden" id="lblMat3" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /></h4>
单号 <asp:TextBox ID="txSheetNo" runat="server" Width="100" />
生产批号 <asp:TextBox ID="txPNO" runat="server" Width="100" />
状态 <asp:DropDownList ID="ddlStatus" runat="server">
  <asp:ListItem Value="0" Text="全部" /><asp:ListItem Value="1" Text="未审核" /><asp:ListItem Value="2" Text="已审核" />
</asp:DropDownList>
<asp:ImageButton ID="btnSerch" runat="server" AlternateText="查询" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="单号" />
    <asp:BoundColumn DataField="SheetID" Visible="false" />
    <asp:BoundColumn DataField="RecordTime" HeaderText="制单日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="StartWorkTime" HeaderText="开工日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="FinishWorkTime" HeaderText="完工日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="DeptName" HeaderText="下达部门" />
    <asp:BoundColumn DataField="PNO" HeaderText="生产批号" />
    <asp:BoundColumn DataField="CreatTablePerson" HeaderText="制单人" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="CheckPerson" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckDate" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="TotalMoney" HeaderText="总金额" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "SheetID") %>' /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:xMouseImage ID="btnCost" runat="server" AlternateText="核算" />
<fieldset><legend><asp:Label ID="labSheetName1" runat="server" /></legend>
<table>
  <tr>
    <td>核算单号</td><td><asp:TextBox ID="txCostNo" runat="server" ReadOnly="true" /></td>
    <td>生产批号</td><td><asp:TextBox ID="txCostpNo" runat="server" ReadOnly="true" /></td>
    <td>销售日期</td><td><asp:TextBox ID="txSaleTime" runat="server" /></td>
  </tr>
  <tr>
    <td>材料费</td><td><asp:Label ID="lblMaterial" runat="server" /></td>
    <td>原料</td><td><asp:Label ID="lblMaterial1" runat="server" /></td>
    <td>配件</td><td><asp:Label ID="lblMaterial2" runat="server" /></td>
  </tr>
  <tr>
    <td>超领原料</td><td><asp:Label ID="lblMaterial3" runat="server" /></td>
    <td>人工费</td><td><asp:TextBox ID="txCalc" runat="server" /></td>
    <td>制造费</td><td><asp:TextBox ID="txEq" runat="server" /></td>
  </tr>
  <tr>
    <td>成本合计</td><td><asp:TextBox ID="txAllCost" runat="server" /></td>
    <td>销售合计</td><td><asp:TextBox ID="txSale" runat="server" /></td>
    <td>销售毛利</td><td><asp:TextBox ID="txCost" runat="server" /></td>
  </tr>
  <tr>
    <td>核算人</td><td><asp:TextBox ID="txStatMan" runat="server" /></td>
    <td>核算日期</td><td><asp:TextBox ID="txStatDate" runat="server" /></td>
    <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td>
  </tr>
</table>
</fieldset>
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<img alt="关闭" onclick="window.close();" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="240" />
</form>
</body>
</html>
