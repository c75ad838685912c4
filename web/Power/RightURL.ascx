<%@ Control Language="C#" Inherits="Power_RightURL" %>
