<%@ Page Language="C#" Inherits="Produce_BuyApplyView" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>采购申请单</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="InputTemp" runat="server" />
<input type="hidden" id="txDbClick" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /></h4>
申请单号 <asp:TextBox ID="txSheetNo" runat="server" Width="100" />
申请日期 <asp:TextBox ID="txDate" runat="server" Width="90" />
状态 <asp:DropDownList ID="ddlStatus" runat="server">
  <asp:ListItem Text="所有的" /><asp:ListItem Text="未审核" /><asp:ListItem Text="已审核" />
</asp:DropDownList>
<asp:ImageButton ID="tbSerch" runat="server" AlternateText="查询" />
<div>
  <xi:MouseImage ID="btnAdd" runat="server" AlternateText="新增" OnClientClick="OnGridFoucsDbClick(this,'../Css/modalWin.htm?page=../Produce/BuyApplyEdit.aspx',850,535,'txDbClick');return false;" />
  <img id="btnEdit" runat="server" alt="修改" onclick="if(document.all.InputTemp.value==''){alert('请选择单据！');return false;}OnGridFoucsDbClick(this,'../Css/modalWin.htm?page=../Produce/BuyApplyEdit.aspx?SheetID='+document.all.InputTemp.value,850,535,'txDbClick');" />
  <xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" OnClientClick="return confirm('你确定要删除此单据吗？');" />
  <img alt="打印" onclick="window.open('BuyApplyViewPrint.aspx');" />
</div>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="申请单号" />
    <asp:BoundColumn DataField="SheetID" Visible="false" />
    <asp:BoundColumn DataField="ApplyTime" HeaderText="申请日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="BuyReason" HeaderText="采购原因" />
    <asp:BoundColumn DataField="DeptName" HeaderText="申请部门" />
    <asp:BoundColumn DataField="ApplyPerson" HeaderText="申请人" />
    <asp:BoundColumn DataField="TablePerson" HeaderText="制单人" />
    <asp:BoundColumn DataField="WriteTime" HeaderText="制单日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="CheckPerson" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckTime" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="TotalMoney" HeaderText="总金额" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" Text="未审核" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="200" />
</form>
</body>
</html>
