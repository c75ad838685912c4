<%@ Control Language="C#" Inherits="Buy_ASCX_BillOfBuyEdit" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<table width="100%">
<tr><td colspan="6" align="center"><h3><asp:Label ID="lblCaption" runat="server" /></h3>
  <asp:Label ID="lblGoodsType" runat="server" />　状态：<asp:Label ID="lblStatus" runat="server" />
  <asp:Image ID="imgCheck" runat="server" Visible="false" AlternateText="已审核" /></td></tr>
<tr>
  <td>单据编号</td><td><asp:TextBox ID="txBillNo" runat="server" ReadOnly="true" /></td>
  <td>供货单位</td><td><asp:DropDownList ID="ddlCustomer" runat="server" /></td>
  <td>采购日期</td><td><cc:DatePicker ID="dpBuyDate" runat="server" /></td>
</tr>
<tr>
  <td>联系人</td><td><asp:TextBox ID="txLinkMan" runat="server" /></td>
  <td>电话</td><td><asp:TextBox ID="txCsrPhone" runat="server" /></td>
  <td>地址</td><td><asp:TextBox ID="txCsrAddr" runat="server" /><asp:TextBox ID="txAreaID" runat="server" style="display:none" /></td>
</tr>
<tr>
  <td>采购员</td><td><asp:DropDownList ID="ddlBuyer" runat="server" /></td>
  <td>结算方式</td><td><asp:DropDownList ID="ddlGatherType" runat="server" /></td>
  <td>运输方式</td><td><asp:DropDownList ID="ddlTransType" runat="server" /></td>
</tr>
<tr>
  <td>定金</td><td><asp:TextBox ID="txUpfrontMoney" runat="server" /></td>
  <td>付款人</td><td><asp:TextBox ID="txPayouter" runat="server" /></td>
  <td>已付款</td><td><asp:TextBox ID="txPayMoney" runat="server" ReadOnly="true" /></td>
</tr>
<tr>
  <td>仓管员</td><td><asp:TextBox ID="txStoreMan" runat="server" /></td>
  <td>质检员</td><td><asp:TextBox ID="txQualityMan" runat="server" /></td>
  <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td>
</tr>
</table>
<asp:ImageButton ID="btnAddPro" runat="server" AlternateText="选择货品" />
<input type="hidden" id="txProList" runat="server" />
<input type="hidden" id="txReturn" runat="server" />
<asp:TextBox ID="txStatus" runat="server" style="display:none" />
<asp:TextBox ID="txBillID" runat="server" style="display:none" />
<asp:DataGrid ID="DgBillList" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="ProcID" Visible="false" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Color" HeaderText="颜色" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存" />
    <asp:TemplateColumn HeaderText="数量"><ItemTemplate><asp:TextBox ID="tbNum" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Nums") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="单价"><ItemTemplate><asp:TextBox ID="tbPrice" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Price") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="折扣%"><ItemTemplate><asp:TextBox ID="tbRate" runat="server" Width="40" Text='<%# DataBinder.Eval(Container.DataItem, "Rate") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="金额"><ItemTemplate><asp:TextBox ID="tbSubMoney" runat="server" Width="70" ReadOnly="true" Text='<%# DataBinder.Eval(Container.DataItem, "SubMoney") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="折后金额"><ItemTemplate><asp:TextBox ID="tbFactMoney" runat="server" Width="70" ReadOnly="true" Text='<%# DataBinder.Eval(Container.DataItem, "FactMoney") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="备注"><ItemTemplate><asp:TextBox ID="tbMemo" runat="server" Width="80" Text='<%# DataBinder.Eval(Container.DataItem, "Memo") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="PutInStatus" HeaderText="入库" />
    <asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
  </Columns>
</asp:DataGrid>
<p>合计金额：<asp:Label ID="lblAllMoney" runat="server" />　折后合计：<asp:Label ID="lblFactAllMoney" runat="server" />
　制单人：<asp:Label ID="LblMakeMan" runat="server" />　审核人：<asp:Label ID="LblCheckMan" runat="server" /></p>
<asp:Panel ID="lblRelative" runat="server" Visible="false">入库单：
  <asp:DataList ID="dlPutInNo" runat="server" RepeatDirection="Horizontal">
    <ItemTemplate><a href='../BillPrint/BillOfPutinPrint.aspx?id=<%# DataBinder.Eval(Container.DataItem, "BillOfPutinID") %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "BillNO") %></a></ItemTemplate>
  </asp:DataList>
</asp:Panel>
<p>
  <xi:MouseImage ID="miSave" runat="server" AlternateText="保存" />
  <xi:MouseImage ID="miCheck" runat="server" AlternateText="审核" />
  <xi:MouseImage ID="miDelete" runat="server" AlternateText="删除" />
  入库仓库 <asp:DropDownList ID="ddlStoreHouse" runat="server" />
  <xi:MouseImage ID="miPutIn" runat="server" AlternateText="入库" />
  <xi:MouseImage ID="miPrint" runat="server" AlternateText="打印" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</p>
