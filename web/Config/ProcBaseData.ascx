<%@ Control Language="C#" Inherits="Config_ProcBaseData" %>
<%@ Register TagPrefix="kw" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<table width="100%">
  <tr><td colspan="2"><b><asp:Label ID="Label1" runat="server" /></b>
    <asp:Label ID="lbType" runat="server" Visible="false" /><asp:Label ID="lbPower" runat="server" Visible="false" />
    <asp:TextBox ID="PG" runat="server" style="display:none" />
    <input type="hidden" id="txGoodsType" runat="server" />
    <asp:CheckBox ID="chbox" runat="server" Visible="false" /></td></tr>
  <tr><td valign="top" width="200">
    <asp:Label ID="Label3" runat="server" />
    <ie:TreeView ID="TreeView1" runat="server" />
  </td>
  <td valign="top">
    <asp:Label ID="Label2" runat="server" />
    <kw:kDataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="DataID" AllowPaging="true" PageSize="15" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="DataID" HeaderText="编号" />
        <asp:TemplateColumn HeaderText="选择">
          <ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "DataID") %>' /></ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="名称">
          <ItemTemplate><a href="<%# myfun(DataBinder.Eval(Container.DataItem, "DataID")) %>"><%# myfun1(DataBinder.Eval(Container.DataItem, "DataValue")) %></a></ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="状态">
          <ItemTemplate><%# myfunEnabled(DataBinder.Eval(Container.DataItem, "Enabled")) %></ItemTemplate>
        </asp:TemplateColumn>
      </Columns>
    </kw:kDataGrid>
    <kw:xMouseImage ID="btnAdd" runat="server" AlternateText="新增" />
    <kw:xMouseImage ID="btnDel" runat="server" AlternateText="删除" />
    <kw:xMouseImage ID="btnClose" runat="server" AlternateText="关闭" OnClientClick="window.close();return false;" />
  </td></tr>
</table>
