<%@ Page Language="C#" Inherits="Com.Beldador.Control.Customer_CommRakeList" %>
<%@ Register TagPrefix="uc" TagName="BackInfo" Src="~/Customer/Ascx/BackInfo.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>通用返点率</title><script src="../js/common.js"></script>
<script type="text/javascript">
function JumpDept2(edit, id, table) {
  var RE = fnOpenModWinM('../js/modalWin.htm?page=../Customer/Rake.aspx?Edit=' + edit + '&EditID=' + id + '&TableName1=' + table, 'JumpModl');
  if (RE != null && RE != '') { document.all.PG.value = 'ok'; document.forms[0].submit(); }
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BackInfo ID="BackInfo1" runat="server" />
年份 <asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" />
<asp:TextBox ID="PG" runat="server" style="display:none" /><asp:TextBox ID="Textbox1" runat="server" style="display:none" />
<asp:DataGrid ID="dgCust" runat="server" AutoGenerateColumns="false" DataKeyField="RakeOffID" Width="100%">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "RakeOffID") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="Year" HeaderText="年份" />
    <asp:BoundColumn DataField="LowValue" HeaderText="超额下限" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="UpperValue" HeaderText="超额上限" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="Rate" HeaderText="返点率(%)" DataFormatString="{0:0.##}" />
    <asp:TemplateColumn HeaderText="修改"><ItemTemplate><a href="#" onclick='JumpDept2(1,<%# DataBinder.Eval(Container.DataItem, "RakeOffID") %>,0);return false;'>修改</a></ItemTemplate></asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="anpRake" runat="server" OnPageChanged="Pager_PageChanged_1" />
<xi:MouseImage ID="btnAdd" runat="server" AlternateText="添加" />
<xi:MouseImage ID="IButDel" runat="server" AlternateText="删除" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
