<%@ Control Language="C#" Inherits="Config_BaseDataTree" %>
<%@ Import Namespace="System.Data" %>
<%@ Register TagPrefix="kw" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<script type="text/javascript">
// the move button: the chosen target category goes to txMove
function SelectProc() {
  var s = document.getElementById('<%= ClientID %>_moveTo');
  document.getElementById('<%= txMove.ClientID %>').value = s ? s.value : '';
}
</script>
<kw:kPopupWin ID="KPopupWin1" runat="server" />
<input type="hidden" id="txID" runat="server" />
<input type="hidden" id="txParentID" runat="server" />
<input type="hidden" id="txStatus" runat="server" />
<input type="hidden" id="txMove" runat="server" />
<input type="hidden" id="txGoodsType" runat="server" />
<table width="100%">
  <tr><td colspan="2"><b><asp:Label ID="Label1" runat="server" />类别</b></td></tr>
  <tr><td valign="top" width="220">
    <ie:TreeView ID="TreeView1" runat="server" />
  </td>
  <td valign="top">
    <asp:Label ID="Label2" runat="server" />类别名称：<asp:TextBox ID="txDataName" runat="server" /><br />
    <kw:xMouseImage ID="ibnEditTop" runat="server" AlternateText="添加上级" />
    <kw:xMouseImage ID="ibnEditUp" runat="server" AlternateText="添加同级" />
    <kw:xMouseImage ID="ibnEditDown" runat="server" AlternateText="添加下级" />
    <kw:xMouseImage ID="ibnSave" runat="server" AlternateText="保存" />
    <kw:xMouseImage ID="ibtnDel" runat="server" AlternateText="删除" /><br />
    移到：<select id="<%= ClientID %>_moveTo"><option value=""></option>
<% foreach (DataRow r in ZDClass.DBClass.dataSetQuery("select DataID,DataValue from tBaseDataTree where DataType=" + int.Parse(DataType) + " order by DataID").Tables[0].Rows) { %>
      <option value="<%= r["DataID"] %>"><%= HttpUtility.HtmlEncode(r["DataValue"].ToString()) %></option>
<% } %>
    </select>
    <kw:xMouseImage ID="ibtnMove" runat="server" AlternateText="移动" />
  </td></tr>
</table>
