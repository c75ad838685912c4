<%@ Page Language="C#" Inherits="Produce_PdPlanView" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产请求单</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="inputTemp" runat="server" />
<input type="hidden" id="txDbClick" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /></h4>
<table>
  <tr>
    <td>单号 <asp:TextBox ID="txPlanNo" runat="server" Width="100" /></td>
    <td>生产批号 <asp:TextBox ID="txPNO" runat="server" Width="100" /></td>
    <td>状态 <asp:DropDownList ID="ddlStatus" runat="server">
      <asp:ListItem Text="所有的" /><asp:ListItem Text="未审核" /><asp:ListItem Text="已审核" /><asp:ListItem Text="已完成" />
    </asp:DropDownList></td>
    <td><asp:ImageButton ID="btnSerch" runat="server" AlternateText="查询" /></td>
  </tr>
</table>
<div>
  <img id="btnAdd" runat="server" alt="新增" onclick="OnGridFoucsDbClick(this,'../Css/modalWin.htm?page=../Produce/PdPlanEdit.aspx',820,530,'txDbClick');" />
  <img id="btnEdit" runat="server" alt="修改" onclick="if(document.all.inputTemp.value==''){alert('请选择单据！');return false;}OnGridFoucsDbClick(this,'../Css/modalWin.htm?page=../Produce/PdPlanEdit.aspx?SheetID='+document.all.inputTemp.value,820,530,'txDbClick');" />
  <kc:xMouseImage ID="btnDel" runat="server" AlternateText="删除" />
  <img alt="打印" onclick="window.open('PdPlanViewPrint.aspx');" />
</div>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="单号" />
    <asp:BoundColumn DataField="SheetID" Visible="false" />
    <asp:BoundColumn DataField="RecordTime" HeaderText="制单日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="StartWorkTime" HeaderText="开工日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="FinishWorkTime" HeaderText="完工日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="DeptName" HeaderText="下达部门" />
    <asp:BoundColumn DataField="PNO" HeaderText="生产批号" />
    <asp:BoundColumn DataField="CreatTablePerson" HeaderText="制单人" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="CheckPerson" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckDate" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="TotalMoney" HeaderText="总金额" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" Text="未审核" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="340" Height="180" />
</form>
</body>
</html>
