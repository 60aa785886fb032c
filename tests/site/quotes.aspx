<%@ Page Language="C#" %>
<%@ Register TagPrefix="tv" Namespace="TorsaVel.Lib.Controls" Assembly="TorsaVel.Lib" %>
<!DOCTYPE html>
<html><head runat="server"><title>quotes</title>
<script type="text/javascript">function demo_log(message) { document.getElementById('log').innerHTML += message + '<br>'; }</script>
</head>
<body><form id="form1" runat="server">
<tv:CMenuGroup ID="menu2" runat="server" RuntimeUpdate="true" style="position:absolute; left:10px; top:10px">
	<tv:CMenu_ Title="Tom's">
		<tv:CMenu_ Title="Say 'hi'" Action="demo_log('Tom\'s \\ menu')" ToolTip="It's" />
	</tv:CMenu_>
</tv:CMenuGroup>
<tv:CTabGroup ID="tabs2" runat="server" RuntimeUpdate="true" Width="300" WidthInPx="true" Height="60" Action="demo_log('group\'s')" style="position:absolute; left:10px; top:50px">
	<tv:CTab_ Title="Tom's" ToolTip="Tom's tab" Text="It's Tom's" Action="demo_log('Tom\'s tab')" />
</tv:CTabGroup>
<tv:CImageBtn ID="imgbtn3" runat="server" Text="Don't" ToolTip='Say "hi"' Onclick="demo_log('it\'s me')" style="position:absolute; left:10px; top:150px" />
<tv:CDialogBtn ID="dlgbtn2" runat="server" Text="Don't" Onclick="demo_log('it\'s')" style="position:absolute; left:120px; top:150px" />
<tv:CCalendar ID="cal2" runat="server" Language="German" OnMonthUpdate="demo_log('month')" style="position:absolute; left:10px; top:200px" />
<div id="log" style="position:absolute; left:300px; top:200px"></div>
</form></body></html>
