<%@ Page Language="C#" Inherits="Power_RightSetWorker" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>人员授权</title></head>
<body>
<form id="RightSetWorker" runat="server">
<table width="100%">
  <tr><td colspan="2"><b>人员授权</b> <asp:Label ID="lblResult" runat="server" /></td></tr>
  <tr><td valign="top" width="260">
    公司：<asp:DropDownList ID="sComp" runat="server" AutoPostBack="true" /><br />
    部门：<asp:DropDownList ID="sDept" runat="server" AutoPostBack="true" />
    <asp:DataGrid ID="dgWorker" runat="server" AutoGenerateColumns="false" DataKeyField="EmpID" Width="100%">
      <SelectedItemStyle BackColor="#c8dcf0" />
      <Columns>
        <asp:BoundColumn DataField="EmpNO" HeaderText="编号" />
        <asp:BoundColumn DataField="EmpName" HeaderText="姓名" />
        <asp:ButtonColumn CommandName="Select" Text="选择" HeaderText="授权" />
      </Columns>
    </asp:DataGrid>
  </td>
  <td valign="top">
    模块：<asp:DropDownList ID="ddlModel" runat="server" AutoPostBack="true" />
    <asp:DataGrid ID="dgResult" runat="server" AutoGenerateColumns="true" Width="100%" />
    <xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
