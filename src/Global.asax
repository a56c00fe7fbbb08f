<%@ Application Codebehind="Global.asax.cs" Inherits="KendoDateSample.MvcApplication" Language="C#" %>
