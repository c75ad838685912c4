<%@ Control Language="C#" Inherits="Count_ASCX_calsellproductofseller" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<table width="100%">
<tr><td>销售统计 -&gt; 业务员销售统计</td></tr>
<tr><td>
  销售日期 <cc:DatePicker ID="DpStartDate" runat="server" /> 至 <cc:DatePicker ID="DpEndDate" runat="server" />
  客户 <asp:TextBox ID="txCsrName" runat="server" Width="100" /> 客户ID <asp:TextBox ID="txCrsID" runat="server" Width="40" />
  业务员 <asp:DropDownList ID="ddlSellerID" runat="server" DataTextField="empName" DataValueField="empID" />
  部门 <asp:TextBox ID="txDeptName" runat="server" Width="80" /> <asp:TextBox ID="txDeptID" runat="server" style="display:none" />
  <asp:TextBox ID="txProID" runat="server" style="display:none" /> <asp:TextBox ID="txProClassID" runat="server" style="display:none" />
  <asp:ImageButton ID="btnSearch" runat="server" AlternateText="统计" />
  <xi:MouseImage ID="miPrint" runat="server" AlternateText="打印" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</td></tr>
<tr><td>
  <asp:DataGrid ID="dgProOfSell" runat="server" AutoGenerateColumns="false" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="empNo" HeaderText="员工编号" />
      <asp:BoundColumn DataField="empname" HeaderText="业务员" />
      <asp:BoundColumn DataField="DeptName" HeaderText="部门" />
      <asp:BoundColumn DataField="allmoney" HeaderText="销售金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="paymoney" HeaderText="回款金额" DataFormatString="{0:0.00}" />
    </Columns>
  </asp:DataGrid>
  <wd:AspNetPager ID="pager" runat="server" OnPageChanged="Pager_PageChanged_1" />
</td></tr>
</table>
