<%@ Page Language="C#" Inherits="QualityCheck_SelectQualityStandard" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>选择质检标准</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txProjectID" runat="server" />
<table width="100%">
<tr>
  <td valign="top" width="180">货品类别<br /><ie:TreeView ID="TreeView1" runat="server" /></td>
  <td valign="top">
    检验项目 <asp:TextBox ID="txInputCP" runat="server" Width="120" />
    <asp:ImageButton ID="SearchImageButton" runat="server" AlternateText="查询" />
    <kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="15">
      <Columns>
        <asp:BoundColumn DataField="CheckProject" HeaderText="检验项目" />
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ProjectID") is System.DBNull ? "" : "<input type='checkbox' name='chkID' value='" + DataBinder.Eval(Container.DataItem, "ProjectID") + "' />" %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="CheckStandard" HeaderText="检验标准" />
        <asp:BoundColumn DataField="Memo" HeaderText="备注" />
      </Columns>
    </kc:kDataGrid>
    <kc:kProcPage ID="KProcPage1" runat="server" />
    <asp:Panel ID="SelectPanel" runat="server">
      <input type="checkbox" onclick="var c=document.getElementsByName('chkID');for(var i=0;i<c.length;i++)c[i].checked=this.checked;" />全选
    </asp:Panel>
    <asp:ImageButton ID="btnOK" runat="server" AlternateText="确定" />
    <input type="button" value="关闭" onclick="window.close()" />
  </td>
</tr>
</table>
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
