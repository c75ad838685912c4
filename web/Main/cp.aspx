<%@ Page Language="C#" Inherits="Main_cp" %>
