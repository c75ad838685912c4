<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Com.Beldador.Storage" %>
<html>
<head><base target="main" /></head>
<body>
<% foreach (DataRow top in ZDClass.DBClass.dataSetQuery("select ModelID,ModelName from tModel where isnull(PModelID,0)=0 order by OrderNums").Tables[0].Rows) { %>
<div><b><%= top["ModelName"] %></b><%= new TRight().GetMenuHtml((int)top["ModelID"], Session["EmpID"].ToString()) %></div>
<% } %>
</body>
</html>
