<%@ Page Language="C#" Inherits="Finance_SellPayList" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>客户收款记录</title><script src="../js/common.js"></script>
<script type="text/javascript">
// 新增收款：SellBackEdit.aspx?PayID=帐期，关闭后重新读取
function JumpReg() {
  fnOpenModWin('../js/modalWin.htm?page=../Finance/SellBackEdit.aspx?PayID=' + document.getElementById('SellID').value, 'ServoceMod');
  afterDialogRun(function () { location.href = location.href; });
}
</script></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="R" runat="server" style="display:none" />
<asp:TextBox ID="SellID" runat="server" style="display:none" />
<asp:TextBox ID="tbCheck" runat="server" style="display:none" />
<table width="100%">
  <tr><td>客户：<asp:Label ID="lbSellNO" runat="server" />　<asp:Label ID="lbCountMoney" runat="server" />　<asp:Label ID="lbPay" runat="server" />　<asp:Label ID="lbNoPay" runat="server" />
    <asp:Label ID="lbStatus" runat="server" style="display:none" /><asp:Label ID="lbCustID" runat="server" style="display:none" /></td></tr>
  <tr><td>
    <asp:DataGrid ID="dgSell" runat="server" AutoGenerateColumns="false" DataKeyField="PayID" Width="100%">
      <Columns>
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Status").ToString() == "1" ? "" : "<input type='checkbox' name='chkID' value='" + DataBinder.Eval(Container.DataItem, "PayID") + "' />" %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="类型"><ItemTemplate><%# PayType(Convert.ToInt32(DataBinder.Eval(Container.DataItem, "Type"))) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="PayMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="PayTime" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="PayMan" HeaderText="付款人" />
        <asp:BoundColumn DataField="RecvedMan" HeaderText="收款人" />
        <asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Status").ToString() == "1" ? "已审核" : "未审核" %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
        <asp:BoundColumn DataField="Memo" HeaderText="备注" />
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="anpSellPay" runat="server" />
  </td></tr>
  <tr><td align="center">
    <xi:MouseImage ID="btnAdd" runat="server" AlternateText="新增" />
    <xi:MouseImage ID="IButDel" runat="server" AlternateText="删除" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
