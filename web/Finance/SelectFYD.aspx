<%@ Page Language="C#" Inherits="erp.Finance.SelectFYD" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="dp" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>费用单</title><script src="../js/common.js"></script>
<script type="text/javascript">
// 打开费用单（无单号为新增），关闭后重新查询
function dbc(code) {
  fnOpenModWinL1('../js/modalWin.htm?page=../Finance/FYD.aspx?id=' + code, '');
  afterDialogRun(function () { document.forms[0].submit(); });
}
// 经手人：员工选择器（单选）返回 "员工ID|编号|姓名|…"
function selJSR() {
  var r = fnOpenModWin('../Humanres/SelectCompEmployee.aspx?IsSingle=0', '');
  if (!r) return;
  var a = String(r).split('|');
  document.getElementById('txJSRID').value = a[0];
  if (a.length > 2) document.getElementById('txJSR').value = a[2];
}
</script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="dataid" runat="server" />
<table width="100%">
  <tr><td><b><asp:Label ID="lblCaption" runat="server" Text="费用单" /></b>（双击查看）</td></tr>
  <tr><td>
    费用类别 <asp:DropDownList ID="ddlExesType" runat="server" DataTextField="datavalue" DataValueField="dataid" />
    费用项目 <asp:TextBox ID="txExesName" runat="server" Width="90" />
    经手人 <asp:TextBox ID="txJSR" runat="server" Width="70" /><input type="hidden" id="txJSRID" runat="server" /><input type="button" value="..." onclick="selJSR()" />
    状态 <asp:DropDownList ID="ddlStatus" runat="server">
      <asp:ListItem Text="无限制" /><asp:ListItem Text="未审核" /><asp:ListItem Text="已审核" />
    </asp:DropDownList>
    日期 <dp:DatePicker ID="dpFromDate" runat="server" /> 至 <dp:DatePicker ID="dpTillDate" runat="server" />
    <asp:TextBox ID="txAreaID" runat="server" style="display:none" /><asp:TextBox ID="txCsrID" runat="server" style="display:none" />
    <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
    <input type="button" value="新增" onclick="dbc('')" />
    <xi:MouseImage ID="miBtn" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr><td>
    <asp:DataGrid ID="dgBillOfSellList" runat="server" AutoGenerateColumns="false" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="exesid" HeaderText="编号" />
        <asp:BoundColumn DataField="exescode" HeaderText="单号" />
        <asp:BoundColumn DataField="datavalue" HeaderText="费用项目" />
        <asp:BoundColumn DataField="factmoney" HeaderText="实付金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="fullmoney" HeaderText="预付金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="JSR" HeaderText="经手人" />
        <asp:BoundColumn DataField="Status" HeaderText="状态" />
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="Pager" runat="server" />
  </td></tr>
</table>
</form>
</body>
</html>
