<%@ Page Language="C#" Inherits="Produce_PdCrafRouteView" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>生产工艺路线</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="inputTemp" runat="server" />
<input type="hidden" id="txDbClick" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /></h4>
编号 <asp:TextBox ID="txNO" runat="server" Width="100" />
名称 <asp:TextBox ID="txName" runat="server" Width="100" />
产品编号 <asp:TextBox ID="txProductNo" runat="server" Width="100" />
<asp:ImageButton ID="btnSerch" runat="server" AlternateText="查询" />
<div>
  <xi:MouseImage ID="btnAdd" runat="server" AlternateText="新增" OnClientClick="OnGridFoucsDbClick(this,'../Css/modalWin.htm?page=../Produce/PdCrafRouteEdit.aspx',850,530,'txDbClick');return false;" />
  <img id="btnEdit" runat="server" alt="修改" onclick="if(document.all.inputTemp.value==''){alert('请选择单据！');return false;}OnGridFoucsDbClick(this,'../Css/modalWin.htm?page=../Produce/PdCrafRouteEdit.aspx?SheetID='+document.all.inputTemp.value,850,530,'txDbClick');" />
  <xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" OnClientClick="return confirm('你确定要删除此单据吗？');" />
  <img alt="打印" onclick="window.open('PdCrafRouteViewPrint.aspx');" />
</div>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="CrafNo" HeaderText="编号" />
    <asp:BoundColumn DataField="CrafID" Visible="false" />
    <asp:BoundColumn DataField="CrafName" HeaderText="工艺路线名称" />
    <asp:BoundColumn DataField="ProductNo" HeaderText="产品编号" />
    <asp:BoundColumn DataField="ProductName" HeaderText="产品名称" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:BoundColumn DataField="ToFee" HeaderText="制造费用" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="350" Height="150" />
</form>
</body>
</html>
