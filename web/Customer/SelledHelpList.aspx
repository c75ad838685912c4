<%@ Page Language="C#" Inherits="Customer_SelledHelpList" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<html>
<head><title>售后服务记录</title><script src="../js/common.js"></script>
<script type="text/javascript">
function EditClick(id) {
  var RE = fnOpenModWinM('../js/modalWin.htm?page=../Customer/SelledHelp.aspx?ServiceID=' + id, 'CustEditModl');
  if (RE != null && RE != '') { document.all.PG.value = 'ok'; document.forms[0].submit(); }
}
</script>
</head>
<body>
<form id="Form1" runat="server">
客户 <asp:TextBox ID="tbCustName" runat="server" Width="100" />
主题 <asp:TextBox ID="tbServiceTitle" runat="server" Width="100" />
日期 <cc:DatePicker ID="dpStartDate" runat="server" /> 至 <cc:DatePicker ID="dpEndDate" runat="server" />
<asp:ImageButton ID="bnSerach" runat="server" AlternateText="查询" />
<asp:TextBox ID="PG" runat="server" style="display:none" />
<asp:DataGrid ID="dgService" runat="server" AutoGenerateColumns="false" DataKeyField="ServiceID" Width="100%">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "ServiceID") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="CustName" HeaderText="客户" />
    <asp:BoundColumn DataField="Title" HeaderText="主题" />
    <asp:BoundColumn DataField="ServiceDate" HeaderText="服务日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="Operator" HeaderText="参与人" />
    <asp:BoundColumn DataField="WriteMan" HeaderText="记录人" />
    <asp:TemplateColumn HeaderText="修改"><ItemTemplate><a href="#" onclick='EditClick(<%# DataBinder.Eval(Container.DataItem, "ServiceID") %>);return false;'>修改</a></ItemTemplate></asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="anpService" runat="server" OnPageChanged="Pager_PageChanged_1" />
<xi:MouseImage ID="btnAdd" runat="server" AlternateText="添加" />
<xi:MouseImage ID="IButDel" runat="server" AlternateText="删除" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
