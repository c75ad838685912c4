<%@ Page Language="C#" Inherits="WebApplication2.Produce_PdEquipmentsEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>设备管理档案</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table>
<tr><td>设备编号</td><td><asp:TextBox ID="txENO" runat="server" /></td>
  <td>设备名称</td><td><asp:TextBox ID="txEName" runat="server" /></td></tr>
<tr><td>设备类别</td><td><asp:DropDownList ID="ddlType" runat="server" /></td>
  <td>型号规格</td><td><asp:TextBox ID="txSpec" runat="server" /></td></tr>
<tr><td>所属部门</td><td><asp:DropDownList ID="DDLSection" runat="server" /></td>
  <td>增加方式</td><td><asp:TextBox ID="txAddWay" runat="server" /></td></tr>
<tr><td>使用情况</td><td><asp:TextBox ID="txUseStatus" runat="server" /></td>
  <td>存放地点</td><td><asp:TextBox ID="txSPlace" runat="server" /></td></tr>
<tr><td>原值</td><td><asp:TextBox ID="txSValue" runat="server" /></td>
  <td>负责人</td><td><asp:TextBox ID="txManger" runat="server" /></td></tr>
<tr><td>使用月数</td><td><asp:TextBox ID="txMonth" runat="server" /></td>
  <td>生产能力单位</td><td><asp:TextBox ID="txPAU" runat="server" /></td></tr>
<tr><td>当前状态</td><td><asp:DropDownList ID="ddlCurStatus" runat="server">
    <asp:ListItem>空闲</asp:ListItem><asp:ListItem>使用</asp:ListItem><asp:ListItem>故障</asp:ListItem><asp:ListItem>停用</asp:ListItem></asp:DropDownList></td>
  <td>生产能力</td><td><asp:TextBox ID="txPA" runat="server" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox ID="txMemo" runat="server" Width="400" /></td></tr>
</table>
<asp:ImageButton ID="SaveImageButton" runat="server" AlternateText="保存" />
<input type="button" value="关闭" onclick="window.close()" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
