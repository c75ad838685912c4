<%@ Page Language="C#" Inherits="Customer_ContractList" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<html>
<head><title>客户合同</title><script src="../js/common.js"></script>
<script type="text/javascript">
function EditClick(id) {
  var RE = fnOpenModWinM('../js/modalWin.htm?page=../Customer/ContractEdit.aspx?ContID=' + id, 'CustEditModl1');
  if (RE != null && RE != '') { document.all.PG.value = 'ok'; document.forms[0].submit(); }
}
</script>
</head>
<body>
<form id="Form1" runat="server">
客户 <asp:TextBox ID="tbcust" runat="server" Width="100" />
合同编号 <asp:TextBox ID="tbContCoding" runat="server" Width="80" />
合同名称 <asp:TextBox ID="tbContName" runat="server" Width="100" /><br />
<asp:DropDownList ID="ddlDate" runat="server"><asp:ListItem Value="1" Text="开始日期" /><asp:ListItem Value="0" Text="结束日期" /></asp:DropDownList>
<cc:DatePicker ID="dpStartDate" runat="server" /> 至 <cc:DatePicker ID="dpEndDate" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="查询" />
<asp:TextBox ID="PG" runat="server" style="display:none" />
<asp:DataGrid ID="dgCust" runat="server" AutoGenerateColumns="false" DataKeyField="ContractID" Width="100%">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "ContractID") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="ContractNO" HeaderText="合同编号" />
    <asp:BoundColumn DataField="Title" HeaderText="合同名称" />
    <asp:BoundColumn DataField="CustName" HeaderText="客户" />
    <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="StartDate" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="EndDate" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:TemplateColumn HeaderText="修改"><ItemTemplate><a href="#" onclick='EditClick(<%# DataBinder.Eval(Container.DataItem, "ContractID") %>);return false;'>修改</a></ItemTemplate></asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="Pager_PageChanged_1" />
<xi:MouseImage ID="btnAdd" runat="server" AlternateText="添加" />
<xi:MouseImage ID="IButDel" runat="server" AlternateText="删除" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
