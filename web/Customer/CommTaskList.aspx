<%@ Page Language="C#" Inherits="Customer_CommTaskList" %>
<%@ Register TagPrefix="uc" TagName="BackInfo" Src="~/Customer/Ascx/BackInfo.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>通用任务额</title><script src="../js/common.js"></script>
<script type="text/javascript">
function JumpDept2(edit, id, table) {
  var RE = fnOpenModWinM('../js/modalWin.htm?page=../Customer/Task.aspx?Edit=' + edit + '&EditID=' + id + '&TableName1=' + table, 'JumpModl');
  if (RE != null && RE != '') { document.all.PG.value = 'ok'; document.forms[0].submit(); }
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BackInfo ID="BackInfo1" runat="server" />
年份 <asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" />
<asp:TextBox ID="PG" runat="server" style="display:none" />
<asp:DataGrid ID="dgCust" runat="server" AutoGenerateColumns="false" DataKeyField="TaskID" Width="100%">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "TaskID") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="Year" HeaderText="年份" />
    <asp:BoundColumn DataField="TotalMoney" HeaderText="任务额" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="BaseRate" HeaderText="基本返点率(%)" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="StartDate" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="EndDate" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:TemplateColumn HeaderText="修改"><ItemTemplate><a href="#" onclick='JumpDept2(1,<%# DataBinder.Eval(Container.DataItem, "TaskID") %>,0);return false;'>修改</a></ItemTemplate></asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="anpTask" runat="server" OnPageChanged="Pager_PageChanged_1" />
<xi:MouseImage ID="btnAdd" runat="server" AlternateText="添加" />
<xi:MouseImage ID="IButDel" runat="server" AlternateText="删除" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
