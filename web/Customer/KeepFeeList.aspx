<%@ Page Language="C#" Inherits="Customer_KeepFeeList" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>维护费用登记</title><script src="../js/common.js"></script>
<script type="text/javascript">
function EditClick(id) {
  var RE = fnOpenModWinM('../js/modalWin.htm?page=../Customer/KeepFee.aspx?FeeID=' + id, 'CustEditModl1');
  if (RE != null && RE != '') { document.all.PG.value = 'ok'; document.forms[0].submit(); }
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="Label1" runat="server" Text="维护费用登记" /><br />
费用类型 <asp:DropDownList ID="ddlKeepType" runat="server" />
客户 <asp:TextBox ID="tbCustName" runat="server" Width="100" />
经办人 <asp:TextBox ID="tbKeepMan" runat="server" Width="80" />
<asp:ImageButton ID="bnSerach" runat="server" AlternateText="查询" />
<asp:TextBox ID="PG" runat="server" style="display:none" />
<asp:DataGrid ID="dgKeepFee" runat="server" AutoGenerateColumns="false" DataKeyField="FeeID" Width="100%">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "FeeID") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="CustName" HeaderText="客户" />
    <asp:BoundColumn DataField="UseMan" HeaderText="经办人" />
    <asp:BoundColumn DataField="UseMoney" HeaderText="金额" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="UseDate" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "States").ToString() == "1" ? "已审核" : "未审核" %></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="修改"><ItemTemplate><a href="#" onclick='EditClick(<%# DataBinder.Eval(Container.DataItem, "FeeID") %>);return false;'>修改</a></ItemTemplate></asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="anpKeep" runat="server" OnPageChanged="Pager_PageChanged_1" />
<xi:MouseImage ID="btnAdd" runat="server" AlternateText="添加" />
<xi:MouseImage ID="IButDel" runat="server" AlternateText="删除" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
