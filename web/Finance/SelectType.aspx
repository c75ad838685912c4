<%@ Page Language="C#" Inherits="erp.Finance.SelectType" %>
<%@ Register TagPrefix="uc" TagName="TreeView" Src="~/Config/TreeView.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>选择帐户</title><script src="../js/common.js"></script>
<script type="text/javascript">function closeWin() { window.close(); }</script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="hids" runat="server" />
<table width="100%">
<tr>
  <td valign="top" width="180">
    <asp:Label ID="LblClass" runat="server" /><br />
    <uc:TreeView ID="TvproClassList" runat="server" UsingUrlLink="false" />
    <input type="hidden" name="id" />
  </td>
  <td valign="top">
    <asp:Label ID="lblProCode" runat="server" /> <asp:TextBox ID="tbGoodsCode" runat="server" Width="90" OnTextChanged="tbGoodsCode_TextChanged" />
    名称 <asp:TextBox ID="txGoodsName" runat="server" Width="90" />
    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="查询" OnClick="ImageButton1_Click" />
    <br /><asp:Label ID="lblProInfo" runat="server" />
    <asp:DataGrid ID="DgProList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="goodsid" HeaderText="选择" />
        <asp:BoundColumn DataField="goodsid" HeaderText="编号" />
        <asp:BoundColumn DataField="goodsname" HeaderText="名称" />
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged_1" />
    <asp:Panel ID="plSelectAll" runat="server" />
    每页 <asp:TextBox ID="TbPageSize" runat="server" Width="30" />
    <xi:MouseImage ID="miOk" runat="server" AlternateText="确定" />
    <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
  </td>
</tr>
</table>
</form>
</body>
</html>
