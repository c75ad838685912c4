<%@ Control Language="C#" Inherits="Config_TreeDepartment" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<ie:TreeView ID="TreeDept" runat="server" />
