<%@ Page Language="C#" Inherits="Produce_PdMainPlanView" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>生产经营计划</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="inputTemp" runat="server" />
<input type="hidden" id="txDbClick" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /></h4>
<table>
  <tr>
    <td>计划单号 <asp:TextBox ID="txPlanNo" runat="server" Width="100" /></td>
    <td>生产批号 <asp:TextBox ID="txPNO" runat="server" Width="100" /></td>
    <td>状态
      <asp:DropDownList ID="ddlStatus" runat="server">
        <asp:ListItem Value="0" Text="所有的" /><asp:ListItem Value="1" Text="未审核" />
        <asp:ListItem Value="2" Text="已审核" /><asp:ListItem Value="3" Text="已完成" />
      </asp:DropDownList></td>
    <td><asp:ImageButton ID="btnSerch" runat="server" AlternateText="查询" /></td>
  </tr>
</table>
<div>
  <xi:MouseImage ID="btnAdd" runat="server" AlternateText="新增" OnClientClick="OnGridFoucsDbClick(this,'../Css/modalWin.htm?page=../Produce/PdMainPlanEdit.aspx',850,550,'txDbClick');return false;" />
  <img id="btnEdit" runat="server" alt="修改" onclick="if(document.all.inputTemp.value==''){alert('请选择单据！');return false;}OnGridFoucsDbClick(this,'../Css/modalWin.htm?page=../Produce/PdMainPlanEdit.aspx?SheetID='+document.all.inputTemp.value,850,550,'txDbClick');" />
  <xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" />
  <img alt="打印" onclick="window.open('PdMainPlanViewPrint.aspx');" />
</div>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="计划单号" />
    <asp:BoundColumn DataField="SheetID" Visible="false" />
    <asp:BoundColumn DataField="PlanType" Visible="false" />
    <asp:BoundColumn DataField="PlanDate" HeaderText="计划时间" />
    <asp:BoundColumn DataField="pNo" HeaderText="生产批号" />
    <asp:BoundColumn DataField="TableMan" HeaderText="制单人" />
    <asp:BoundColumn DataField="RecordTime" HeaderText="制单日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckDate" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="TotalMoney" HeaderText="总金额" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
    <asp:TemplateColumn HeaderText="类别"><ItemTemplate><asp:Label ID="lblPlanType" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" Text="未审核" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="180" />
</form>
</body>
</html>
