<%@ Page Language="C#" %>
<%@ Register TagPrefix="tv" Namespace="TorsaVel.Lib.Controls" Assembly="TorsaVel.Lib" %>
<%@ Register TagPrefix="tvs" Namespace="TorsaVel.Lib.Controls.CStorage" Assembly="TorsaVel.Lib" %>
<%@ Import Namespace="TorsaVel.Lib.Controls" %>
<%@ Import Namespace="System.Configuration" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Data.SqlClient" %>
<script runat="server">
	string connectionString;

	// CIFrame_'s Id is taken as Control.ID in markup, so the iframes are added here
	void Page_Load(object sender, EventArgs e)
	{
		// in markup an Onload attribute is taken as the control's Load event
		dialog1.Onload = "demo_log('dialog1 onload');";
		Response.Cache.SetCacheability(HttpCacheability.NoCache);

		// CStorage takes its connection string from the session; its SqlString asks the database for the sql_id
		connectionString = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings["CStorage.ConnectionString"]);
		Session["storage1__connectionString"] = connectionString;
		storage1.SqlString = "select * from city";

		CIFrame_ frame = new CIFrame_();
		frame.Id = "iframe1"; frame.Scr = "include/dialog.htm"; frame.Scrolling = true;
		frame.Width = 20; frame.Height = 15; frame.Left = 450; frame.Top = 230; frame.Zindex = 2;
		frames1.CIFrameCollection.Add(frame);

		frame = new CIFrame_();
		frame.Id = "iframe2"; frame.Scr = "include/tab2.htm"; frame.Hidden = true;
		frame.Width = 300; frame.WidthInPx = true; frame.Height = 100; frame.HeightInPx = true;
		frame.Left = 450; frame.Top = 400; frame.Zindex = 2;
		frames1.CIFrameCollection.Add(frame);
	}

	// a change on the server: the row changes and the new datecode makes open pages load the table again
	void visit_Click(object sender, EventArgs e)
	{
		using (SqlConnection connection = new SqlConnection(connectionString))
		{
			connection.Open();
			new SqlCommand("update city set visitors = visitors + 1 where city_id = 1", connection).ExecuteNonQuery();
		}
		storage1.update_datecode();
	}

	void Page_PreRender(object sender, EventArgs e)
	{
		DataTable city = new DataTable();
		new SqlDataAdapter(storage1.SqlString, connectionString).Fill(city);
		storage1.write_JS_Datatable(city);
		storage1.write_JS_Datecode();
	}
</script>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>TorsaVel.Lib example</title>
	<script type="text/javascript">
		function demo_log(message) {
			var log = document.getElementById('log');
			log.innerHTML += message + '<br>';
		}
		function storage1_auto_update() {
			var html = '<tr><th>' + storage1_dt.columns.split(delim1A).join('</th><th>') + '</th></tr>';
			for (var i = 0; i < storage1_dt.rows.length; i++)
				html += '<tr><td>' + storage1_dt.rows[i].split(delim1A).join('</td><td>') + '</td></tr>';
			document.getElementById('storage1_table').innerHTML = html;
		}
		function cal1_date(calendar) { demo_log('cal1 date ' + calendar.selectedDate.toDateString()); }
		function cal1_month(calendar) { demo_log('cal1 month ' + (calendar.month + 1) + '/' + calendar.year); }
	</script>
</head>
<body>
<form id="form1" runat="server">

<tv:CMenuGroup ID="menu1" runat="server" RuntimeUpdate="true" style="position:absolute; left:10px; top:10px; z-index:10">
	<tv:CMenu_ Title="File" ToolTip="File menu" Width="90">
		<tv:CMenu_ Title="Open" Action='demo_log("File/Open")' ToolTip="Open a file" />
		<tv:CMenu_ Title="Recent" Width="120">
			<tv:CMenu_ Title="report.txt" Action='demo_log("File/Recent/report.txt")' />
		</tv:CMenu_>
		<tv:CMenu_ Separator="true" />
		<tv:CMenu_ Title="Exit" Action='demo_log("File/Exit")' />
	</tv:CMenu_>
	<tv:CMenu_ Title="View" Width="90">
		<tv:CMenu_ Title="Toolbar" IndicatorType="Check" IndicatorValue="true" Action='demo_log("View/Toolbar")' />
		<tv:CMenu_ Title="Status bar" IndicatorType="Check" />
		<tv:CMenu_ Separator="true" />
		<tv:CMenu_ Title="Small" IndicatorType="Radio" RadioGroup="size" IndicatorValue="true" />
		<tv:CMenu_ Title="Large" IndicatorType="Radio" RadioGroup="size" />
	</tv:CMenu_>
</tv:CMenuGroup>

<tv:CTabGroup ID="tabs1" runat="server" RuntimeUpdate="true" Width="400" WidthInPx="true" Height="120" Action='demo_log("tab group")' style="position:absolute; left:10px; top:50px">
	<tv:CTab_ Title="First" Text="<i>Text of the first tab</i>" Action='demo_log("tab First")' />
	<tv:CTab_ Title="Second" Text="#include file='include/tab2.htm'" Action='demo_log("tab Second")' />
</tv:CTabGroup>

<tv:CImageBtn ID="imgbtn1" runat="server" Text="Image button" ToolTip="An image button" Onclick="demo_log(this.id)"
	Image_MouseOver="images/btn_over.gif" Image_MouseOut="images/btn_out.gif" Image_Disabled="images/btn_disabled.gif" Image_Selected="images/btn_selected.gif"
	style="position:absolute; left:10px; top:210px" />
<tv:CImageBtn ID="imgbtn2" runat="server" Text="Disabled" Enabled="false" Onclick="demo_log(this.id)"
	Image_MouseOver="images/btn_over.gif" Image_MouseOut="images/btn_out.gif" Image_Disabled="images/btn_disabled.gif" Image_Selected="images/btn_selected.gif"
	style="position:absolute; left:120px; top:210px" />
<tv:CDialogBtn ID="dlgbtn1" runat="server" Text="Dialog button" Onclick="demo_log(this.id)" style="position:absolute; left:230px; top:210px" />

<tv:CComboBox ID="combo1" runat="server" MaxListHeight="60" OnChange="demo_log('combo1 change')" style="position:absolute; left:10px; top:250px" />
<script type="text/javascript">
	// the combo box's list holds the page's own options
	var combo1_items = ['Berlin', 'London', 'Madrid', 'Paris', 'Rome', 'Vienna'];
	for (var i = 0; i < combo1_items.length; i++)
		document.getElementById('lstcombo1').options.add(new Option(combo1_items[i], combo1_items[i]));
</script>

<tv:CCalendar ID="cal1" runat="server" OnDateUpdate="cal1_date(this)" OnMonthUpdate="cal1_month(this)" style="position:absolute; left:10px; top:300px" />

<tv:CDialog ID="dialog1" runat="server" Title="A dialog" Text="#include file='include/dialog.htm'" Width="220" Height="120"
	OnPreClose="demo_log('dialog1 preclose');" OnClose="demo_log('dialog1 close');"
	style="position:absolute; left:450px; top:50px; z-index:5" />

<!-- The designer places the clock absolutely; its DScript (TorsaVel.Lib/DScripts/.default.clock1.js) is the one Visual Studio's designer writes for it -->
<tv:CClock ID="clock1" runat="server" Width="120" Height="120" Image="images/clock.gif" style="position:absolute; left:700px; top:230px; z-index:3" />

<tv:CIFrame ID="frames1" runat="server" />

<tvs:CStorage ID="storage1" runat="server" Interval="2000" />
<asp:Button ID="visit" runat="server" Text="Visit Berlin" OnClick="visit_Click" style="position:absolute; left:700px; top:370px" />
<table id="storage1_table" border="1" style="position:absolute; left:700px; top:400px; font-family:Verdana; font-size:8pt"></table>

<div style="position:absolute; left:300px; top:300px; width:120px; font-family:Verdana; font-size:8pt">Log:<div id="log"></div></div>

<div style="position:absolute; left:10px; top:560px; width:700px">
<tv:CFeatures ID="features1" runat="server" Testing_JavaScript="true" Testing_Cookies="true" Testing_PageCache="true" Testing_PopupWindow="true"
	Test_Failed_JavaScript="include/resolve.htm" Test_Failed_Cookies="include/resolve.htm" Test_Failed_PageCache="include/resolve.htm" Test_Failed_PopupWindow="include/resolve.htm" />
</div>

</form>
</body>
</html>
