<%@ Control Language="C#" Inherits="Count_ASCX_SelectSubCustomer" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<table width="100%">
<tr><td>选择下级客户</td></tr>
<tr><td>
  地区 <asp:TextBox ID="tbAreaName" runat="server" Width="80" /> 地区ID <asp:TextBox ID="tbAreaID" runat="server" Width="40" />
  <asp:Label ID="LabMange1" runat="server" Text="类别" /> <asp:DropDownList ID="ddlCustType" runat="server" />
  编号 <asp:TextBox ID="tbCoding" runat="server" Width="80" />
  <asp:Label ID="LabMange2" runat="server" Text="名称" /> <asp:TextBox ID="tbCustName" runat="server" Width="100" />
  <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="查询" />
</td></tr>
<tr><td>
  <asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
    <Columns>
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkID" value='<%# Eval("CustomerID") %>' /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="CustNO" HeaderText="编号" />
      <asp:BoundColumn DataField="ShortName" HeaderText="简称" />
      <asp:BoundColumn DataField="FullName" HeaderText="名称" />
      <asp:BoundColumn DataField="AreaName" HeaderText="地区" />
      <asp:BoundColumn DataField="EmpName" HeaderText="业务员" />
    </Columns>
  </asp:DataGrid>
  <wd:AspNetPager ID="anpCust" runat="server" />
  <xi:MouseImage ID="miDel" runat="server" AlternateText="确定" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</td></tr>
</table>
