<%@ Page Language="C#" Inherits="erp.Config.RetailStoreroom" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>仓库权限</title></head>
<body>
<form id="RightSetWorker" method="post" runat="server">
<table width="100%">
  <tr><td colspan="2"><b>仓库权限</b> <asp:Label ID="lblResult" runat="server" /></td></tr>
  <tr><td colspan="2">
    公司 <asp:DropDownList ID="sComp" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sComp_SelectedIndexChanged" />
    部门 <asp:DropDownList ID="sDept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sDept_SelectedIndexChanged" />
  </td></tr>
  <tr>
    <td valign="top" width="260">
      <asp:DataGrid ID="dgWorker" runat="server" AutoGenerateColumns="false" DataKeyField="EmpID" OnSelectedIndexChanged="dgWorker_SelectedIndexChanged">
        <SelectedItemStyle BackColor="#C8DCF0" />
        <Columns>
          <asp:ButtonColumn CommandName="Select" Text="选择" HeaderText="" />
          <asp:BoundColumn DataField="EmpNO" HeaderText="编号" />
          <asp:BoundColumn DataField="EmpName" HeaderText="姓名" />
          <asp:BoundColumn DataField="Account" HeaderText="帐号" />
        </Columns>
      </asp:DataGrid>
    </td>
    <td valign="top">
      <asp:DataGrid ID="dgResult" runat="server" AutoGenerateColumns="false">
        <Columns>
          <asp:TemplateColumn HeaderText="可用"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
          <asp:BoundColumn DataField="HouseName" HeaderText="仓库" />
          <asp:BoundColumn DataField="StoreHouseID" HeaderText="编号" />
        </Columns>
      </asp:DataGrid>
    </td>
  </tr>
  <tr><td colspan="2">
    <xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
