<%@ Page Language="C#" %>
<% HttpRuntime.UnloadAppDomain(); %>
