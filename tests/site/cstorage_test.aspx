<%@ Page Language="C#" %>
<%@ Register TagPrefix="tvs" Namespace="TorsaVel.Lib.Controls.CStorage" Assembly="TorsaVel.Lib" %>
<%@ Import Namespace="System.Configuration" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
	// CStorage's server side against the stand-in (or, with ?dead=1, a port where nothing listens)
	void Page_Load(object sender, EventArgs e)
	{
		string connectionString = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings["CStorage.ConnectionString"]);
		if (Request["dead"] != null)
			connectionString = "Data Source=127.0.0.1,1;User ID=sa;Password=x;Encrypt=False";
		Session["teststorage__connectionString"] = connectionString;
		if (Request["dead"] != null)
		{
			Response.Write("userinstance=" + teststorage.testUserInstance() + "\n");
			return;
		}
		teststorage.SqlString = Request["sql"];
		Response.Write("sqlid=" + teststorage.SqlID + "\n");
		if (Request["value"] != null)
		{
			DataTable table = new DataTable();
			table.Columns.Add("value");
			table.Rows.Add(Request["value"]);
			teststorage.write_JS_Datatable(table);
		}
		Response.Write("affected=" + teststorage.isAffected(new string[] { "city" }) + "," + teststorage.isAffected(new string[] { "domain", "dscript" }) + "\n");
		long datecode = teststorage.get_datecode();
		Response.Write("latest=" + teststorage.isLatestDataTable(datecode));
		teststorage.update_datecode(datecode + 1);
		Response.Write("," + teststorage.isLatestDataTable(datecode) + "\n");
		Response.Write("userinstance=" + teststorage.testUserInstance() + "\n");
		Response.Write("writeenabled=" + teststorage.write_enabled_test() + "\n");
	}
</script>
<html><head runat="server"><title>CStorage test</title></head>
<body><form id="form1" runat="server"><tvs:CStorage ID="teststorage" runat="server" Realtime="false" /></form></body></html>
