<%@ Page Language="C#" %>
<html><body>
<p>登录已过期，请<a href="Default.aspx" target="_top">重新登录</a>。</p>
<script type="text/javascript">top.location.href = 'Default.aspx';</script>
</body></html>
