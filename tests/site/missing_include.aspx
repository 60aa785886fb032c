<%@ Page Language="C#" %>
<%@ Register TagPrefix="tv" Namespace="TorsaVel.Lib.Controls" Assembly="TorsaVel.Lib" %>
<html><head runat="server"><title>missing include</title></head>
<body><form id="form1" runat="server">
<tv:CDialog ID="dialog2" runat="server" Title="Missing" Text="#include file='include/missing.htm'" />
</form></body></html>
