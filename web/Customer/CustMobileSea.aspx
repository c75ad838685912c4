<%@ Page Language="C#" Inherits="Customer_CustMobileSea" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>选择客户</title><script src="../js/common.js"></script>
<script type="text/javascript">
function SelectArea() {
  var r = fnOpenModWin('../js/modalWin.htm?page=../Customer/BackPoint.aspx?tName=tArea&tColName=AreaName&tKeyID=AreaID&tReKeyID=ParentAreaID', 'AreaModl');
  if (r) { var a = String(r).split(','); document.all.tbAreaID.value = a[0]; document.all.tbAreaName.value = a[1]; }
}
</script>
</head>
<body>
<form id="Form1" runat="server">
编号 <asp:TextBox ID="tbCoding" runat="server" Width="80" />
名称 <asp:TextBox ID="tbCustName" runat="server" Width="100" />
区域 <input type="text" id="tbAreaName" readonly="readonly" /><input type="button" value="..." onclick="SelectArea()" />
<asp:TextBox ID="tbAreaID" runat="server" style="display:none" />
类别 <asp:DropDownList ID="ddlCustType" runat="server" />
<asp:ImageButton ID="bnSerach" runat="server" AlternateText="查询" />
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="CustomerID" Width="100%">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "CustomerID") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="CustNO" HeaderText="编号" />
    <asp:BoundColumn DataField="FullName" HeaderText="名称" />
    <asp:BoundColumn DataField="AreaName" HeaderText="区域" />
    <asp:BoundColumn DataField="LinkMan" HeaderText="联系人" />
    <asp:BoundColumn DataField="LinkMobile" HeaderText="手机" />
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="anpCust" runat="server" OnPageChanged="Pager_PageChanged_1" />
<asp:ImageButton ID="ImageButton2" runat="server" AlternateText="确定" />
<input type="button" value="关闭" onclick="window.close();" />
</form>
</body>
</html>
