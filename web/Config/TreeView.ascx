<%@ Control Language="C#" Inherits="Config_TreeView" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<ie:TreeView ID="TreeView1" runat="server" />
