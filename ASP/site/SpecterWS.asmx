<%@ WebService Language="C#" Class="SpecterWS" %>
