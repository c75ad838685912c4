<%@ Control Language="C#" Inherits="Customer_CustShow" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<table width="100%">
<tr>
  <td valign="top" width="180">
    <asp:Label ID="LabMange1" runat="server" />区域<br />
    <ie:TreeView ID="TreeView1" runat="server" />
  </td>
  <td valign="top">
    <asp:Label ID="LabMange2" runat="server" />编号 <asp:TextBox ID="tbCoding" runat="server" Width="80" />
    <asp:Label ID="LabMange3" runat="server" />名称 <asp:TextBox ID="tbCustName" runat="server" Width="100" />
    类别 <asp:DropDownList ID="ddlCustType" runat="server" />
    <asp:TextBox ID="tbAreaID" runat="server" style="display:none" />
    <asp:TextBox ID="tbEmpID" runat="server" style="display:none" />
    <asp:ImageButton ID="BtnSerch" runat="server" AlternateText="查询" />
    <asp:Label ID="lbPower" runat="server" Text="19001" style="display:none" />
    <input type="hidden" id="txCustType" runat="server" />
    <input type="hidden" id="txAreaID" runat="server" />
    <input type="hidden" id="txCompID" runat="server" />
    <asp:TextBox ID="PG" runat="server" style="display:none" />
    <asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="CustomerID" Width="100%">
      <Columns>
        <asp:TemplateColumn HeaderText="选择" Visible="false">
          <ItemTemplate><input type="radio" name="radID" value='<%# DataBinder.Eval(Container.DataItem, "CustomerID") %>' onclick='<%# ClickMethod(Convert.ToInt32(DataBinder.Eval(Container.DataItem, "CustomerID"))) %>' /></ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="选择">
          <ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "CustomerID") %>' /></ItemTemplate>
        </asp:TemplateColumn>
        <asp:BoundColumn DataField="CustNO" HeaderText="编号" />
        <asp:BoundColumn DataField="ShortName" HeaderText="简称" />
        <asp:BoundColumn DataField="AreaName" HeaderText="区域" />
        <asp:BoundColumn DataField="LinkMan" HeaderText="联系人" />
        <asp:BoundColumn DataField="LinkMobile" HeaderText="联系电话" />
        <asp:TemplateColumn HeaderText="修改" Visible="false">
          <ItemTemplate><a href="#" onclick='EditClick(<%# DataBinder.Eval(Container.DataItem, "CustomerID") %>);return false;'>修改</a></ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="价格配置" Visible="false">
          <ItemTemplate><a href="#" onclick="fnOpenModWinM('../js/modalWin.htm?page=../Customer/RateDeploy.aspx?CustID=<%# DataBinder.Eval(Container.DataItem, "CustomerID") %>','RateModl');return false;">配置</a></ItemTemplate>
        </asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="AspNetPager1" runat="server" />
    <xi:MouseImage ID="btnAdd" runat="server" AlternateText="添加" />
    <xi:MouseImage ID="IButDel" runat="server" AlternateText="删除" />
    <asp:ImageButton ID="IButOk" runat="server" AlternateText="确定" Visible="false" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    <asp:Label ID="LabMange4" runat="server" />
  </td>
</tr>
</table>
