<%@ Page Language="C#" Inherits="erp.Finance.SelectSellPay" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>销售单收款记录</title><script src="../js/common.js"></script>
<script type="text/javascript">
// 收款记录：CheckSellPay.aspx?EditID=收款（修改、审核、删除），关闭后重新读取
function editPay(id) {
  fnOpenModWin('CheckSellPay.aspx?EditID=' + id, '');
  afterDialogRun(function () { location.href = location.href; });
}
</script></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="R" runat="server" style="display:none" />
<asp:TextBox ID="SellID" runat="server" style="display:none" />
<asp:TextBox ID="PG" runat="server" style="display:none" />
<input type="hidden" id="billofsellid" runat="server" />
<table width="100%">
  <tr><td>销售单：<asp:Label ID="lbSellNO" runat="server" />　应收：<asp:Label ID="lbCountMoney" runat="server" />　实收：<asp:Label ID="lbPay" runat="server" />　未收：<asp:Label ID="lbNoPay" runat="server" /></td></tr>
  <tr><td>
    <asp:DataGrid ID="dgSell" runat="server" AutoGenerateColumns="false" DataKeyField="PayID" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="PayID" HeaderText="编号" />
        <asp:TemplateColumn HeaderText="类型"><ItemTemplate><%# new string[] { "收款", "退款", "返点", "调整项目", "维护费用", "托运费用" }[Convert.ToInt32(DataBinder.Eval(Container.DataItem, "Type"))] %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="PayMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="PayTime" HeaderText="收款日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="PayMan" HeaderText="付款人" />
        <asp:BoundColumn DataField="RecvedMan" HeaderText="收款人" />
        <asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Status").ToString() == "1" ? "已审核" : "未审核" %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
        <asp:BoundColumn DataField="Memo" HeaderText="备注" />
        <asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="javascript:void(0)" onclick="editPay(<%# DataBinder.Eval(Container.DataItem, "PayID") %>);return false;">查看</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="anpSellPay" runat="server" />
  </td></tr>
  <tr><td align="center">
    <xi:MouseImage ID="btnAdd" runat="server" AlternateText="新增" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
