<%@ Page Language="C#" Inherits="Customer_BackPointHint" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<html>
<head><title>返点提示</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="LabMange1" runat="server" Text="客户返点" /><br />
年份 <asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" />
期间 <cc:DatePicker ID="dtStartTime" runat="server" /> 至 <cc:DatePicker ID="dtEndTime" runat="server" />
<asp:Button ID="bntBack" runat="server" Text="设置返点" /><br />
查询年份 <asp:DropDownList ID="Dropdownlist1" runat="server" />
客户 <asp:TextBox ID="tbCustName" runat="server" Width="100" />
<asp:ImageButton ID="bnSerach" runat="server" AlternateText="查询" />
<asp:TextBox ID="PG" runat="server" style="display:none" />
<asp:DataGrid ID="dgBack" runat="server" AutoGenerateColumns="false" DataKeyField="ID" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="Year" HeaderText="年份" />
    <asp:BoundColumn DataField="FullName" HeaderText="客户" />
    <asp:BoundColumn DataField="SellMoney" HeaderText="销售额" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="BaseMoney" HeaderText="基本定额" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="Rate" HeaderText="超额返点率(%)" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="RakeoffMoney" HeaderText="返点金额" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="PayMan" HeaderText="付款人" />
    <asp:BoundColumn DataField="GetMan" HeaderText="领取人" />
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="Pager_PageChanged_1" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
