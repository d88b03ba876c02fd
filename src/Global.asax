<%@ Application Codebehind="Global.asax.cs" Inherits="TermProject_Ead.MvcApplication" Language="C#" %>
