<%@ Control Language="C#" Inherits="Config_BaseData" %>
<%@ Register TagPrefix="kw" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<table width="100%">
  <tr><td><b><asp:Label ID="Label1" runat="server" /></b> 维护<asp:Label ID="Label2" runat="server" />
    <asp:Label ID="lbType" runat="server" Visible="false" /><asp:Label ID="lbPower" runat="server" Visible="false" />
    <asp:TextBox ID="PG" runat="server" style="display:none" /></td></tr>
  <tr><td>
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
  </td></tr>
  <tr><td>
    <kw:xMouseImage ID="btnAdd" runat="server" AlternateText="新增" />
    <kw:xMouseImage ID="btnDel" runat="server" AlternateText="删除" />
    <kw:xMouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
