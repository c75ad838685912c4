<%@ Control Language="C#" Inherits="Ascx_ucSelectDept" %>
