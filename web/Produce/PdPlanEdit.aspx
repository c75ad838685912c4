<%@ Page Language="C#" Inherits="Produce_PdPlanEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产请求单</title><script src="../js/common.js"></script>
<script type="text/javascript">
function SelectDept() {
  Pick('../Css/modalWin.htm?page=../Aspx/SelectDepartment.aspx?IsSingle=0', function (r) {
    var a = r.split('|');
    document.getElementById('txDeptID').value = a[0]; document.getElementById('txDeptName').value = a[2];
  });
}
</script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txOrderID" runat="server" />
<input type="hidden" id="txDeptID" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /> <asp:Image ID="ImaCheck" runat="server" ImageUrl="../Images/ysh.gif" AlternateText="已审核" Visible="false" /></h4>
<table>
  <tr>
    <td>单号</td><td><asp:TextBox ID="txSheetNo" runat="server" ReadOnly="true" /></td>
    <td>客户订单</td><td><asp:DropDownList ID="ddlOrderNo" runat="server" />
      <input type="button" id="btnOrderSelect" runat="server" value="选择订单" onclick="Pick('../Css/modalWin.htm?page=../Aspx/SelectSale.aspx?IsSingle=1', function (v) { document.all.txOrderID.value = v; __doPostBack('btnOrderSelect', ''); }); return;" />
      <input type="button" id="btnOpenOrder" runat="server" value="查看订单" /></td>
    <td>下达部门</td><td><asp:TextBox ID="txDeptName" runat="server" ReadOnly="true" />
      <input type="button" id="btnSelectDept" runat="server" value="选择" onclick="SelectDept();" /></td>
  </tr>
  <tr>
    <td>生产批号</td><td><asp:TextBox ID="txPNO" runat="server" /></td>
    <td>开工日期</td><td><kc:kCalendar ID="txStartTime" runat="server" /></td>
    <td>完工日期</td><td><kc:kCalendar ID="txEndTime" runat="server" /></td>
  </tr>
  <tr>
    <td>总金额</td><td><asp:TextBox ID="txToMoney" runat="server" /></td>
    <td>备注</td><td colspan="3"><asp:TextBox ID="txMemo" runat="server" Width="300" /></td>
  </tr>
</table>
<input type="button" id="btnAddDetail" runat="server" value="添加产品" onclick="Pick('../Css/modalWin.htm?page=../Aspx/SelectProduct.aspx?IsSingle=1&GoodsType=2', function (v) { document.all.txTemp.value = v; __doPostBack('btnAddDetail', ''); }); return;" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="ProductNo" HeaderText="产品编号" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="ProID" Visible="false" />
    <asp:BoundColumn DataField="ProductName" HeaderText="产品名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:TemplateColumn HeaderText="单价"><ItemTemplate><asp:TextBox ID="txPrice" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Price") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="数量"><ItemTemplate><asp:TextBox ID="txNumber" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Number") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="本次下达"><ItemTemplate><asp:TextBox ID="txIsNums" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "thisnums") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="IsNums" HeaderText="已下达" />
    <asp:BoundColumn DataField="NoNums" HeaderText="未下达" />
    <asp:BoundColumn DataField="PNO" HeaderText="批号" />
    <asp:TemplateColumn HeaderText="金额"><ItemTemplate><asp:TextBox ID="txMoneys" runat="server" Width="70" Text='<%# DataBinder.Eval(Container.DataItem, "Moneys") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="status" Visible="false" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="Customer" HeaderText="客户" />
    <asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
    <asp:TemplateColumn HeaderText="下达"><ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "DetailID") %>' /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<table>
  <tr>
    <td>制单人</td><td><asp:TextBox ID="txWritePerson" runat="server" ReadOnly="true" /></td>
    <td>制单日期</td><td><kc:kCalendar ID="txWriteTime" runat="server" /></td>
    <td>审核人</td><td><asp:TextBox ID="txCheckPerson" runat="server" ReadOnly="true" /></td>
    <td>审核日期</td><td><kc:kCalendar ID="txCheckTime" runat="server" ReadOnly="true" /></td>
  </tr>
</table>
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnCheck" runat="server" AlternateText="审核" />
<asp:ImageButton ID="btnUnCheck" runat="server" AlternateText="反审核" />
<kc:xMouseImage ID="btnCreateWork" runat="server" AlternateText="下达" />
<img id="btnStat" runat="server" alt="物料需求" onclick="Openmform('../Css/modalWin.htm?page=../Produce/PdPlanStat.aspx?SheetID='+document.all.txSheetID.value,800,500);" />
<img id="Image1" runat="server" alt="打印" onclick="window.open('PdPlanEditPrint.aspx?SheetID='+document.all.txSheetID.value);" />
<img alt="关闭" onclick="window.close();" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="340" Height="180" />
</form>
</body>
</html>
