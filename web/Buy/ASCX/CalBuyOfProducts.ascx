<%@ Control Language="C#" Inherits="Buy_ASCX_CalBuyOfProducts" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<form id="Form1" runat="server">
<h3><asp:Label ID="lblCaption" runat="server" Text="采购统计（按货品）" /></h3>
<table>
<tr><td>年份</td><td><asp:DropDownList ID="ddlYear" runat="server" /></td>
  <td>季度</td><td><asp:DropDownList ID="ddlQuarter" runat="server"><asp:ListItem Value="--所有--" /><asp:ListItem Value="1" /><asp:ListItem Value="2" /><asp:ListItem Value="3" /><asp:ListItem Value="4" /></asp:DropDownList></td>
  <td>月份</td><td><asp:DropDownList ID="ddlMonth" runat="server"><asp:ListItem Value="--所有--" /><asp:ListItem Value="1" /><asp:ListItem Value="2" /><asp:ListItem Value="3" /><asp:ListItem Value="4" /><asp:ListItem Value="5" /><asp:ListItem Value="6" /><asp:ListItem Value="7" /><asp:ListItem Value="8" /><asp:ListItem Value="9" /><asp:ListItem Value="10" /><asp:ListItem Value="11" /><asp:ListItem Value="12" /></asp:DropDownList></td>
  <td>货品类型</td><td><asp:DropDownList ID="ddlGoodsType" runat="server"><asp:ListItem Value="0" Text="原料" /><asp:ListItem Value="1" Text="半成品" /><asp:ListItem Value="3" Text="配件" /><asp:ListItem Value="4" Text="易耗品" /></asp:DropDownList></td></tr>
<tr><td>类别</td><td colspan="3"><asp:TextBox ID="txProClassName" runat="server" /> 编号 <asp:TextBox ID="txProClassID" runat="server" Width="40" />
  <input type="button" value="选择" onclick="var r=fnOpenModWinM('../Ascx/cwSelectGoodsType.aspx?GoodsType='+document.getElementById(clientName+'_ddlGoodsType').value,'');if(r){var a=String(r).split(',');document.getElementById(clientName+'_txProClassID').value=a[0];document.getElementById(clientName+'_txProClassName').value=a[1];}" /></td>
  <td>货品</td><td colspan="3"><asp:TextBox ID="txProName" runat="server" /> 编号 <asp:TextBox ID="txProID" runat="server" Width="40" />
  <input type="button" value="选择" onclick="var r=fnOpenModWinL1('../Buy/ASCX/SelectOnlyPro.aspx?GoodsType='+document.getElementById(clientName+'_ddlGoodsType').value,'');if(r){var a=String(r).split(',');document.getElementById(clientName+'_txProID').value=a[0];document.getElementById(clientName+'_txProName').value=a[0];}" /></td></tr>
</table>
<asp:Button ID="btnSearch" runat="server" Text="统计" /> <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
<asp:DataGrid ID="dgProOfSell" runat="server" AutoGenerateColumns="false" AllowPaging="true" Width="100%">
  <PagerStyle Visible="false" />
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="CurNums" HeaderText="本期数量" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="CurMoney" HeaderText="本期金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="LastNums" HeaderText="去年同期数量" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="LastMoney" HeaderText="去年同期金额" DataFormatString="{0:0.00}" />
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="pager" runat="server" OnPageChanged="Pager_PageChanged_1" />
</form>
