<%@ Control Language="C#" Inherits="Ascx_ProSelectDetail" %>
<%@ Register TagPrefix="uc" TagName="TreeView" Src="~/Config/TreeView.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<script type="text/javascript">
function closeWin() { window.close(); }
function JumpStoreroom(nameBox, idBox) {
  var r = window.showModalDialog('<%= ResolveUrl("~/Ascx/cwSelectStoreroom.aspx") %>', '', 'dialogWidth:400px;dialogHeight:400px');
  if (r) { var a = String(r).split(','); document.getElementById(idBox).value = a[0]; document.getElementById(nameBox).value = a[1]; }
}
</script>
<table width="100%">
<tr>
  <td valign="top" width="180">
    <asp:Label ID="LblClass" runat="server" /><br />
    <uc:TreeView ID="TvproClassList" runat="server" UsingUrlLink="false" />
    <input type="hidden" name="id" />
  </td>
  <td valign="top">
    <asp:Label ID="lblClassName" runat="server" /><br />
    <asp:Label ID="lblProCode" runat="server" /> <asp:TextBox ID="tbGoodsCode" runat="server" Width="90" />
    名称 <asp:TextBox ID="txGoodsName" runat="server" Width="90" />
    <asp:DropDownList ID="DdlProType" runat="server" /> <asp:DropDownList ID="DdlProSpec" runat="server" />
    <asp:Label ID="lblProcType" runat="server" Text="类型" />
    <asp:DropDownList ID="ddlProcType" runat="server">
      <asp:ListItem Value="none" Text="全部" /><asp:ListItem Value="0" Text="套件" /><asp:ListItem Value="1" Text="组件" />
    </asp:DropDownList>
    <asp:Label ID="lblStroom" runat="server" Text="仓库" Visible="false" />
    <asp:TextBox ID="txStoreroomName" runat="server" Visible="false" Width="90" />
    <asp:ImageButton ID="btnQueryStoreroom" runat="server" Visible="false" AlternateText="选择仓库" />
    <asp:TextBox ID="txStoreroomID" runat="server" style="display:none" />
    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="查询" />
    <br /><asp:Label ID="lblProInfo" runat="server" />
    <asp:DataGrid ID="DgProList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="GoodsID" HeaderText="选择" />
        <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
        <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
        <asp:BoundColumn DataField="Model" HeaderText="型号" />
        <asp:BoundColumn DataField="Spec" HeaderText="规格" />
        <asp:BoundColumn DataField="Color" HeaderText="颜色" />
        <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
        <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存" />
        <asp:BoundColumn DataField="Price" HeaderText="单价" />
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="Pager" runat="server" />
    <asp:Panel ID="plSelectAll" runat="server">
      <input type="checkbox" onclick="var c=document.getElementsByName('proID');for(var i=0;i<c.length;i++)c[i].checked=this.checked;" />全选
    </asp:Panel>
    每页 <asp:TextBox ID="TbPageSize" runat="server" Width="30" />
    <xi:MouseImage ID="miOk" runat="server" AlternateText="确定" />
    <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
  </td>
</tr>
</table>
