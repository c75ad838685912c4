<%@ Page Language="C#" Inherits="Aspx_SelectEquipmentsDoc" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>选择设备</title><base target="_self" /><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
编号 <asp:TextBox ID="txEqNo" runat="server" Width="90" />
名称 <asp:TextBox ID="txEqName" runat="server" Width="90" />
状态 <asp:DropDownList ID="ddlStatus" runat="server">
  <asp:ListItem Value="" Text="全部" /><asp:ListItem Text="空闲" /><asp:ListItem Text="运行" /><asp:ListItem Text="故障" /><asp:ListItem Text="停用" />
</asp:DropDownList>
<asp:ImageButton ID="BtnSerch" runat="server" AlternateText="查询" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:Label ID="lblchoice" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="EqID" Visible="false" />
    <asp:BoundColumn DataField="EqNo" HeaderText="设备编号" />
    <asp:BoundColumn DataField="EqName" HeaderText="设备名称" />
    <asp:BoundColumn DataField="EqType" HeaderText="类别" />
    <asp:BoundColumn DataField="tType" HeaderText="型号" />
    <asp:BoundColumn DataField="DeptName" HeaderText="部门" />
    <asp:BoundColumn DataField="AddWay" HeaderText="增加方式" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="labEqStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="sValue" HeaderText="原值" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" ShowNum="15" />
<asp:ImageButton ID="btnOk" runat="server" AlternateText="确定" />
<input type="button" value="关闭" onclick="window.close();" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="200" />
</form>
</body>
</html>
