<%@ Page Language="C#" Inherits="HaveNoRight" %>
<html><body><p>您没有访问此页面的权限，或者登录已过期，请<a href="Default.aspx" target="_top">重新登录</a>。</p></body></html>
