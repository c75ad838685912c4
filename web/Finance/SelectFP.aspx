<%@ Page Language="C#" Inherits="erp.Finance.SelectFP" EnableEventValidation="false" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>发票登记</title><script src="../js/common.js"></script>
<script type="text/javascript">
// 打开发票（无编号为新增），关闭后重新查询
function doJumpBillEdit(id) {
  fnOpenModWinM('../js/modalWin.htm?page=../Finance/BillofFP.aspx' + (id ? '?objid=' + id : ''), '');
  document.forms[0].submit();
}
// 经手人
function doGetRetValue() {
  var r = fnOpenModWin('../Humanres/SelectCompEmployee.aspx?IsSingle=0', '');
  if (r) document.getElementById('empid').value = String(r).split('|')[0];
}
</script></head>
<body>
<form id="Form1" runat="server">
<table width="100%">
  <tr><td><b>发票登记</b>（双击查看）</td></tr>
  <tr><td>
    单据号 <asp:TextBox ID="txBillNO" runat="server" Width="100" />
    经手人 <asp:TextBox ID="empid" runat="server" Width="40" /><asp:Button ID="btnQryPutinEmp" runat="server" Text="..." />
    类型 <asp:DropDownList ID="ddlTakeoutType" runat="server">
      <asp:ListItem Text="全部" /><asp:ListItem Text="销售开票" /><asp:ListItem Text="采购收票" />
    </asp:DropDownList>
    状态 <asp:DropDownList ID="ddlStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStatus_SelectedIndexChanged">
      <asp:ListItem Text="全部" /><asp:ListItem Text="未审核" /><asp:ListItem Text="已审核" />
    </asp:DropDownList>
    <asp:ImageButton ID="btnQuery" runat="server" AlternateText="查询" />
    <input type="button" value="新增" onclick="doJumpBillEdit('')" />
    <xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr><td>
    <asp:DataGrid ID="dgBillOfTakeout" runat="server" AutoGenerateColumns="false" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="billfpid" HeaderText="编号" />
        <asp:BoundColumn DataField="billFPno" HeaderText="发票号" />
        <asp:BoundColumn DataField="billofsellbuycode" HeaderText="单据号" />
        <asp:BoundColumn DataField="makedate" HeaderText="开票日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="cusname" HeaderText="客户/供应商" />
        <asp:BoundColumn DataField="type" HeaderText="类型" />
        <asp:BoundColumn DataField="fmoney" HeaderText="金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="status" HeaderText="状态" />
        <asp:BoundColumn DataField="CessMoney" HeaderText="税额" DataFormatString="{0:0.00}" />
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="chboxSele" runat="server" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="AspNetPager1" runat="server" />
    合计金额：<asp:Label ID="allMoney" runat="server" />
  </td></tr>
</table>
</form>
</body>
</html>
