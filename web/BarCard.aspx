<%@ Page Language="C#" Inherits="BarCard" %>
