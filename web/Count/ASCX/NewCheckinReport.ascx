<%@ Control Language="C#" Inherits="Count_ASCX_NewCheckinReport" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<script type="text/javascript">
function setCustomerRelation() { fnOpenModWinL1('SetCustomerRelation.aspx', ''); }
function searchReport() { return confirm('按所选日期和分类生成销售情况上报？'); }
function delReport() { return confirm('真的要删除这份上报吗？'); }
</script>
<table width="100%">
<tr><td>销售统计 -&gt; 销售情况上报</td></tr>
<tr><td>
  日期 <cc:DatePicker ID="dpBeginDate" runat="server" /> 至 <cc:DatePicker ID="dpEndDate" runat="server" />
  产品分类 <asp:TextBox ID="txProClassName" runat="server" Width="100" /> 分类ID <asp:TextBox ID="txProClassID" runat="server" Width="40" Text="0" />
  <asp:TextBox ID="Textbox1" runat="server" style="display:none" /> <asp:TextBox ID="txProID" runat="server" style="display:none" />
  <asp:TextBox ID="txRelationSign" runat="server" style="display:none" /> <asp:TextBox ID="SetRelation" runat="server" style="display:none" />
  <asp:TextBox ID="txCheckinReportID" runat="server" style="display:none" />
  <asp:Button ID="btnSetRelation" runat="server" Text="分销关系" />
  <asp:Button ID="btnSearch" runat="server" Text="生成上报" />
  <xi:MouseImage ID="miPrint" runat="server" AlternateText="导出CSV" Visible="false" />
  <xi:MouseImage ID="miDel" runat="server" AlternateText="删除" Visible="false" />
  <xi:MouseImage ID="miBtn" runat="server" AlternateText="关闭" />
</td></tr>
<tr><td>
  <asp:DataGrid ID="dgProOfSell" runat="server" AutoGenerateColumns="false" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="SellerName" HeaderText="业务代表" />
      <asp:BoundColumn DataField="CheckInDate" HeaderText="订货日期" />
      <asp:BoundColumn DataField="CustomerName" HeaderText="客户名称" />
      <asp:BoundColumn DataField="GoodsName" HeaderText="产品名称" />
      <asp:BoundColumn DataField="BuyNums" HeaderText="数量" DataFormatString="{0:0.##}" />
      <asp:BoundColumn DataField="BuyPrice" HeaderText="单价" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="BuyMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="BatchNO" HeaderText="单号" />
    </Columns>
  </asp:DataGrid>

<h4>分销关系</h4>
  <asp:DataGrid ID="dgRelationList" runat="server" AutoGenerateColumns="false" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="rootCustomerName" HeaderText="一级分销商" />
      <asp:BoundColumn DataField="subCustomerName" HeaderText="下级客户" />
    </Columns>
  </asp:DataGrid>

</td></tr>
</table>
