<%@ Page Language="C#" Inherits="QualityCheck_QualityRecordView" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>质量检验报告</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function OpenRec(id) {
  var r = fnOpenModWinSize('../Css/modalWin.htm?page=../QualityCheck/QualityRecordEdit.aspx' + (id ? '?num=' + id : ''), '', 850, 600);
  afterDialog(r, 'txTemp2');
}
function EditRec() {
  if (document.getElementById('txTemp').value == '') { alert('请选择单据！'); return; }
  OpenRec(document.getElementById('txTemp').value);
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txTemp2" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table>
<tr>
  <td>报告编号</td><td><asp:TextBox ID="txSheetNo" runat="server" Width="100" /></td>
  <td>产品编号</td><td><asp:TextBox ID="txProNo" runat="server" Width="100" /></td>
  <td>批号</td><td><asp:TextBox ID="txpNo" runat="server" Width="100" /></td>
  <td>类型</td><td><asp:DropDownList ID="ddlQctype" runat="server">
    <asp:ListItem>所有类型</asp:ListItem><asp:ListItem>采购入库</asp:ListItem><asp:ListItem>销售出库</asp:ListItem><asp:ListItem>生产入库</asp:ListItem></asp:DropDownList></td>
  <td>状态</td><td><asp:DropDownList ID="ddlStatus" runat="server">
    <asp:ListItem>所有的</asp:ListItem><asp:ListItem>未审核</asp:ListItem><asp:ListItem>已审核</asp:ListItem></asp:DropDownList></td>
  <td><asp:ImageButton ID="searchImageButton" runat="server" AlternateText="查询" /></td>
</tr>
</table>
<img id="NewImageButton" runat="server" alt="新增" onclick="OpenRec('')" />
<img id="btnEdit" runat="server" alt="修改" onclick="EditRec()" />
<asp:ImageButton ID="DelImageButton" runat="server" AlternateText="删除" />
<img alt="打印" onclick="window.open('QualityRecordViewPrint.aspx')" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="15">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="报告编号" />
    <asp:BoundColumn DataField="RecordID" Visible="false" />
    <asp:BoundColumn DataField="ProductNo" HeaderText="产品编号" />
    <asp:BoundColumn DataField="ProductName" HeaderText="产品名称" />
    <asp:BoundColumn DataField="QCType" HeaderText="检验类型" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="pNO" HeaderText="批号" />
    <asp:BoundColumn DataField="SelectNumber" HeaderText="抽检数量" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="QCResult" HeaderText="检验结论" />
    <asp:BoundColumn DataField="Grade" HeaderText="等级" />
    <asp:BoundColumn DataField="AlreadyCheck" Visible="false" />
    <asp:BoundColumn DataField="CheckPerson" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckTime" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="QCPerson" HeaderText="检验人" />
    <asp:BoundColumn DataField="QCTime" HeaderText="检验日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblCheck" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
