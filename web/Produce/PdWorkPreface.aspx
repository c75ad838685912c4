<%@ Page Language="C#" Inherits="Produce_PdWorkPreface" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产工序定义</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txTemp2" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /></h4>
工序编号 <asp:TextBox ID="txPrefaceNO" runat="server" Width="100" />
工序名称 <asp:TextBox ID="txPrefaceName" runat="server" Width="100" />
<asp:ImageButton ID="SearchImageButton" runat="server" AlternateText="查询" />
<div>
  <img id="NewImageButton" runat="server" alt="新增" onclick="OnGridFoucsDbClick(this,'../Css/modalWin.htm?page=../Produce/PdWorkPrefaceEdit.aspx',650,390,'txTemp2');" />
  <img id="btnEdit" runat="server" alt="修改" onclick="if(document.all.txTemp.value==''){alert('请选择工序！');return false;}OnGridFoucsDbClick(this,'../Css/modalWin.htm?page=../Produce/PdWorkPrefaceEdit.aspx?num='+document.all.txTemp.value,650,390,'txTemp2');" />
  <asp:ImageButton ID="DelImageButton" runat="server" AlternateText="删除" />
</div>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="WorkNo" HeaderText="工序编号" />
    <asp:BoundColumn DataField="WorkID" Visible="false" />
    <asp:BoundColumn DataField="WorkName" HeaderText="工序名称" />
    <asp:BoundColumn DataField="WorkCenter" HeaderText="工作中心" />
    <asp:BoundColumn DataField="LineupTime" HeaderText="排队时间" />
    <asp:BoundColumn DataField="PreparTime" HeaderText="准备时间" />
    <asp:BoundColumn DataField="WaitTime" HeaderText="等待时间" />
    <asp:BoundColumn DataField="ProcessTime" HeaderText="加工时间" />
    <asp:BoundColumn DataField="Conveyancetime" HeaderText="传送时间" />
    <asp:BoundColumn DataField="Keywork" HeaderText="关键工序" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="EqName" HeaderText="设备" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="240" />
</form>
</body>
</html>
