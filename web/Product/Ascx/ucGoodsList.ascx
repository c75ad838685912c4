<%@ Control Language="C#" Inherits="Product_Ascx_ucGoodsList" %>
<%@ Register TagPrefix="uc" TagName="TreeView" Src="~/Config/TreeView.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<h3><asp:Label ID="lblGoodsList" runat="server" />档案</h3>
<asp:TextBox ID="lbType" runat="server" style="display:none" />
<asp:Label ID="lbPower" runat="server" Visible="false" />
<asp:Label ID="Label1" runat="server" Visible="false" />
<table width="100%">
<tr>
  <td valign="top" width="180"><asp:Label ID="lblGoodsType" runat="server" />类别<br />
    <uc:TreeView ID="tvGoodsType" runat="server" UsingUrlLink="false" />
    <input type="hidden" name="id" /></td>
  <td valign="top">
    当前类别：<asp:Label ID="lblCurGoodsType" runat="server" /><br />
    编号 <asp:TextBox ID="txNO" runat="server" Width="80" />
    名称 <asp:TextBox ID="txName" runat="server" Width="80" />
    型号 <asp:DropDownList ID="ddlModal" runat="server" DataTextField="DataValue" DataValueField="DataID" />
    规格 <asp:DropDownList ID="ddlSpec" runat="server" DataTextField="DataValue" DataValueField="DataID" />
    <asp:Label ID="lblProcType" runat="server" Text="类型" />
    <asp:DropDownList ID="ddlProcType" runat="server">
      <asp:ListItem Value="none" Text="全部" /><asp:ListItem Value="0" Text="套件" /><asp:ListItem Value="1" Text="组件" />
    </asp:DropDownList>
    <asp:ImageButton ID="btnQuery" runat="server" AlternateText="查询" />
    <br /><asp:Label ID="lblGoodsListHas" runat="server" /><asp:Label ID="lblGoodsList1" runat="server" />列表
    <asp:DataGrid ID="dgProducts" runat="server" AutoGenerateColumns="false" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="GoodsID" HeaderText="ID" />
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "GoodsID") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
        <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
        <asp:BoundColumn DataField="Model" HeaderText="型号" />
        <asp:BoundColumn DataField="Spec" HeaderText="规格" />
        <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
        <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存" DataFormatString="{0:0.##}" />
        <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.00}" />
        <asp:TemplateColumn HeaderText="价格修改" Visible="false"><ItemTemplate><a href="javascript:void(0)" onclick='JumpEdit(<%# DataBinder.Eval(Container.DataItem, "GoodsID") %>);return false;'>价格修改</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="修改"><ItemTemplate><a href="javascript:void(0)" onclick='JumpEdit(<%# DataBinder.Eval(Container.DataItem, "GoodsID") %>);return false;'>修改</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="单位换算" Visible="false"><ItemTemplate><a href="javascript:void(0)" onclick="fnOpenModWinM('../Product/UnitDeploy.aspx?ID=<%# DataBinder.Eval(Container.DataItem, "GoodsID") %>','');return false;">单位换算</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="AspNetPager1" runat="server" />
    <asp:TextBox ID="PG" runat="server" style="display:none" />
    <p><xi:MouseImage ID="btnAdd" runat="server" AlternateText="添加" />
    <xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" /></p>
  </td>
</tr>
</table>
