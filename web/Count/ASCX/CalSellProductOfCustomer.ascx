<%@ Control Language="C#" Inherits="Count_ASCX_CalSellProductOfCustomer" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<table width="100%">
<tr><td>销售统计 -&gt; 客户销售统计</td></tr>
<tr><td>
  销售日期 <cc:DatePicker ID="DpStartDate" runat="server" /> 至 <cc:DatePicker ID="DpEndDate" runat="server" />
  产品 <asp:TextBox ID="txProName" runat="server" Width="100" /> 产品ID <asp:TextBox ID="txProID" runat="server" Width="40" />
  客户 <asp:TextBox ID="txCsrName" runat="server" Width="100" /> 客户ID <asp:TextBox ID="txCrsID" runat="server" Width="40" />
  部门 <asp:TextBox ID="txDeptName" runat="server" Width="80" /> 部门ID <asp:TextBox ID="txDeptID" runat="server" Width="40" />
  <asp:TextBox ID="TextBox1" runat="server" style="display:none" />
  <asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="统计" />
  <xi:MouseImage ID="miPrint" runat="server" AlternateText="打印" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</td></tr>
<tr><td>
  <asp:DataGrid ID="dgProOfSell" runat="server" AutoGenerateColumns="false" Width="100%" AllowPaging="true" PagerStyle-Visible="false">
    <Columns>
      <asp:BoundColumn DataField="CustNo" HeaderText="客户编号" />
      <asp:BoundColumn DataField="ShortName" HeaderText="客户名称" />
      <asp:BoundColumn DataField="SellNums" HeaderText="销售数量" DataFormatString="{0:0.##}" />
      <asp:BoundColumn DataField="SellMoney" HeaderText="销售金额" DataFormatString="{0:0.00}" />
    </Columns>
  </asp:DataGrid>
  <wd:AspNetPager ID="pager" runat="server" OnPageChanged="Pager_PageChanged_1" />
</td></tr>
</table>
