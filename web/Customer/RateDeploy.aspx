<%@ Page Language="C#" Inherits="Customer_RateDeploy" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>产品返点率配置</title><script src="../js/common.js"></script>
<script type="text/javascript">
function addBillDetail() {
  var r = fnOpenModWinM('../js/modalWin.htm?page=../Buy/ASCX/SelectOnlyPro.aspx', 'ProModl');
  if (r != null && r != '') { document.all.getNewProList.value = r; document.forms[0].submit(); }
  return false;
}
function isInteger2(v) { return /^\d+(\.\d+)?$/.test(String(v)); }
</script>
</head>
<body>
<form id="Form1" runat="server">
客户编号 <asp:Label ID="lbCustID" runat="server" />
<input type="hidden" name="getNewProList" value="" />
<asp:DataGrid ID="dgPrice" runat="server" AutoGenerateColumns="false" DataKeyField="GoodsID" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="GoodsID" HeaderText="ID" />
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:TemplateColumn HeaderText="返点率(%)"><ItemTemplate><asp:TextBox ID="tbMoney" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Rate") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
  </Columns>
</asp:DataGrid>
<xi:MouseImage ID="btnAdd" runat="server" AlternateText="添加产品" />
<kc:xMouseImage ID="ibnSave" runat="server" AlternateText="保存" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="R" runat="server" style="display:none" />
</form>
</body>
</html>
