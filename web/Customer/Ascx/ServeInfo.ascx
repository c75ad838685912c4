<%@ Control Language="C#" Inherits="Customer_Ascx_ServeInfo" %>
