<%@ Control Language="C#" Inherits="Count_ASCX_CheckinReportList" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<script type="text/javascript">
function ReportDetail(id) {
  var r = fnOpenModWinL1('NewCheckinReport.aspx?ReportID=' + id, '');
  afterDialog(r, 'txRefresh');
}
function NewReport() {
  var r = fnOpenModWinL1('NewCheckinReport.aspx', '');
  afterDialog(r, 'txRefresh');
}
</script>
<input type="hidden" id="txRefresh" name="txRefresh" />
<table width="100%">
<tr><td>销售统计 -&gt; 销售情况上报 <a href="javascript:NewReport()">新建上报</a> <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" /></td></tr>
<tr><td>
  <asp:DataGrid ID="dgProOfSell" runat="server" AutoGenerateColumns="false" Width="100%" DataKeyField="CheckinReportID">
    <Columns>
      <asp:BoundColumn DataField="CheckinReportID" HeaderText="报表编号" />
      <asp:BoundColumn DataField="CheckinDate" HeaderText="上报日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundColumn DataField="ProClassNAME" HeaderText="产品分类" />
      <asp:BoundColumn DataField="BeginDate" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundColumn DataField="EndDate" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
    </Columns>
  </asp:DataGrid>
</td></tr>
</table>
