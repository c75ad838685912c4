<%@ Control Language="C#" Inherits="Customer_EmpAndCust" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<asp:Label ID="LabMange1" runat="server" />编号 <asp:TextBox ID="tbCoding" runat="server" Width="80" />
<asp:Label ID="LabMange2" runat="server" />名称 <asp:TextBox ID="tbCustName" runat="server" Width="100" />
类别 <asp:DropDownList ID="ddlCustType" runat="server" />
<asp:TextBox ID="tbAreaID" runat="server" style="display:none" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="查询" />
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="CustomerID" Width="100%">
  <Columns>
    <asp:TemplateColumn HeaderText="选择">
      <ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "CustomerID") %>' /></ItemTemplate>
    </asp:TemplateColumn>
    <asp:BoundColumn DataField="CustNO" HeaderText="编号" />
    <asp:BoundColumn DataField="FullName" HeaderText="名称" />
    <asp:BoundColumn DataField="AreaName" HeaderText="区域" />
    <asp:BoundColumn DataField="EmpName" HeaderText="业务员" />
    <asp:BoundColumn DataField="LinkMobile" HeaderText="联系电话" />
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="AspNetPager1" runat="server" />
<xi:MouseImage ID="IButDel" runat="server" AlternateText="删除" />
