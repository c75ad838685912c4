<%@ Control Language="C#" Inherits="Count_ASCX_SetCustomerRelation" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<script type="text/javascript">
function addCustomer() {
  var r = fnOpenModWinL1('SelectSubCustomer.aspx', '');
  afterDialog(r, 'NewProList');
}
function delCustomer(id) {
  document.getElementById('delCustomer').value = id;
  document.forms[0].submit();
}
</script>
<input type="hidden" id="NewProList" name="NewProList" value="" />
<input type="hidden" id="delCustomer" name="delCustomer" value="" />
<table width="100%">
<tr><td><asp:Label ID="lblCaption" runat="server" Text="销售统计 -&gt; 分销客户关系" /></td></tr>
<tr><td>
  一级分销商 <asp:RadioButtonList ID="rbRootCustomerList" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" RepeatLayout="Flow" />
  <asp:TextBox ID="txRootCustomerID" runat="server" style="display:none" />
  <asp:TextBox ID="txReportID" runat="server" style="display:none" Text="0" />
</td></tr>
<tr><td>
  <asp:DataGrid ID="dgSubCustomerList" runat="server" AutoGenerateColumns="false" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="SubCustomerID" HeaderText="客户ID" />
      <asp:BoundColumn DataField="SubCustomerName" HeaderText="下级客户" />
      <asp:BoundColumn DataField="SubCustomerID" HeaderText="" DataFormatString="<a href='javascript:delCustomer({0})'>删除</a>" />
    </Columns>
  </asp:DataGrid>
  <asp:Button ID="btnSelect" runat="server" Text="添加下级客户" />
  <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="保存" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</td></tr>
</table>
