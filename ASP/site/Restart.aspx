<%@ Page Language="C#" %>
<%-- Unloads the application, so that the next request starts a fresh one. Under Mono the unload
     aborts the requests still running, so it comes a second later: the request that asked for the
     restart can still finish its answer first. --%>
<% System.Threading.ThreadPool.QueueUserWorkItem(delegate { System.Threading.Thread.Sleep(1000); HttpRuntime.UnloadAppDomain(); }); %>
