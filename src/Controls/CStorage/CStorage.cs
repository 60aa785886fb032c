/*
 * Caches SQL query results as generated client script files and tracks how fresh they are in a
 * dscript table. Setting SqlString lowercases it and resolves a numeric sql_id, inserting a new
 * dscript row when the string is unknown. That id, together with ID, DomainID and UserID, names
 * two files under dScriptsPath: one holds the table data and one holds its datecode. Pre-render
 * includes both files and queues an onload_CStorage call with the file names, realtime flag,
 * interval and onload expression. extract_JS_DataSet parses data posted back from the client,
 * split by control characters, into DataTables.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.IO;
namespace TorsaVel.Lib.Controls.CStorage
{
    public class CStorage : ControlBaseEx
    {
        private SqlConnection myConnection;

        private bool _realtime;
        private int _interval;
        private string _onload_table;

        public CStorage()
        {
            // Every identifying part starts as "0", so generated file names are well formed before
            // the properties are set.
            _domainid = "0";
            _userid = "0";
            _sqlid = "0";
            _sqlstring = "";

            _realtime = true;
            _interval = 5000;
        }

        public override string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                // Setting ID also resets the onload expression; ID "st1" gives
                // "st1_auto_update()". A custom Onload_Table must therefore be set after ID.
                _onload_table = _id + "_auto_update()";
            }
        }

        //***************** PUBLIC PROPERTIES  ****************
        public string UserID
        {
            get
            {
                return _userid;
            }
            set
            {
                _userid = value;
            }
        }

        public bool Realtime
        {
            get
            {
                return _realtime;
            }
            set
            {
                _realtime = value;
            }
        }

        public int Interval
        {
            get
            {
                return _interval;
            }
            set
            {
                _interval = value;
            }
        }

        public string Onload_Table
        {
            get
            {
                return _onload_table;
            }
            set
            {
                _onload_table = value;
            }
        }

        public string SqlID
        {
            get
            {
                return _sqlid;
            }
            set
            {
                _sqlid = value;
            }
        }

        public string SqlString
        {
            get
            {
                return _sqlstring;
            }
            set
            {
                // Stored lowercased before get_sqlid runs, because the lookup reads _sqlstring.
                // Each assignment opens a database connection and may insert a row.
                _sqlstring = value.ToLower();
                _sqlid = get_sqlid();
            }
        }

        public string DomainID
        {
            get
            {
                return _domainid;
            }
            set
            {
                _domainid = value;
            }
        }

        private string _connectionString
        {
            get
            {
                // Builds the default path with backslashes. The value is kept in session state, so
                // a rewrite by testUserInstance lasts for the rest of the session.
                string path = ControlBase.TorsaVelLibPath.Replace('/', '\\');
                return (string)getSessionProperty("_connectionString", "Data Source=.\\SQLEXPRESS;AttachDbFilename=" + path + "\\App_Data\\CStorage.mdf;Integrated Security=True;User Instance=True"); 
            }

            set
            {
                setSessionProperty("_connectionString", value);
            }
        }

        // ****************** RENDERING SECTIONS ******************
        protected override void RenderDesignMode()
        {
            output.WriteLine("<div id='" + _id + "' border='1' cellpadding='0' cellspacing='0'  style='" + getStyleAll() + getStyleDim() + " color: yellow; font-size: 11px; font-family: Verdana; background-color: #4271ad; padding: 2px; ' >");
            output.WriteLine("CStorage_" + _id);
            output.WriteLine("</div>");
        }

        protected override void RenderRuntime()
        {
            
        }

        protected override void OnPreRenderLib()
        {
            Rendering.StartupLibJsFile("CDelimiter");
            Rendering.StartupLibJsFile("CDataTable");
            
        }

        protected override void OnPreRenderDependGlobal()
        {
            
        }

        protected override void OnPreRenderDependUnique()
        {
            
        }

        protected override void OnPreRenderDScript()
        {
            // Includes both generated files: the data table and the datecode check.
            Rendering.StartupLibDJsFile(getDScriptName());
            Rendering.StartupLibDJsFile(getDScriptDatecodeName());
        }

        protected override void OnPreRenderMods()
        {

        }


        protected override void OnPreRenderControl()
        {
            Rendering.StartupLibJsFile("CCommon");
            Rendering.StartupLibJsFile("CHtmlElement");

            // Registered as an ending script, so it is emitted near the end of the form, after the
            // page elements.
            Rendering.EndingLibJsFile("CStorage");

            string jsCommands = "\r\n";
            string path = ControlBase.TorsaVelLibPath2 + "/DScripts";
            string scriptFile1 = getDScriptDatecodeName() + ".js";
            string scriptFile2 = getDScriptName() + ".js";
            string realtime = (_realtime) ? "true" : "false";

            // Queues a call string instead of calling directly; the client runs the queued entries
            // on load. The onload expression sits in a double-quoted literal inside a
            // single-quoted string, so it is escaped twice.
            jsCommands += "CStorage_onloads[CStorage_onloads.length] = 'onload_CStorage(\"" + _id + "\", \"" + path + "\", \"" + scriptFile1 + "\", \"" + scriptFile2 + "\", "+ realtime +", "+_interval+", \""+getJSstring(getJSstring(_onload_table))+"\" );'; ";
            jsCommands += "\r\n";

            Rendering.EndingJsCode(_id + "_onload", jsCommands);
        }

        protected override void OnPreRenderOnload()
        {
            
        }

        /// <summary>
        /// Sets jsDataSet first, because extract_JS_DataTable reads it; calling
        /// extract_JS_DataTable on its own needs this field set beforehand. Each table of the
        /// template DataSet is filled and a copy is added to a new DataSet, because a DataTable
        /// that already belongs to one DataSet cannot be added to another.
        /// </summary>
        public DataSet extract_JS_DataSet(string jsDataSet, DataSet DataSet)
        {
            this.jsDataSet = jsDataSet;

            DataSet dsDest = new DataSet();
            foreach(DataTable dtSource in DataSet.Tables)
            {
                DataTable myDestTbl = extract_JS_DataTable(dtSource);
                myDestTbl.TableName = dtSource.TableName;
                dsDest.Tables.Add(myDestTbl.Copy());
            }
            return dsDest;
        }
        string jsDataSet;
        public DataTable extract_JS_DataTable(DataTable tbl)
        {
            string dataEntity;
            string[] journals = jsDataSet.Split('\u001C');
            int i = -1;
            for (int k = 0; k < journals[0].Split('\u001A').Length; k++)
            {
                if (journals[0].Split('\u001A')[k] == tbl.TableName)
                {
                    i = k;
                    break;
                }
            }
            // A table whose name is not listed is returned unchanged.
            if (i != -1)
            {
                dataEntity = journals[i + 1];
                string[] jnlLines = dataEntity.Split('\u001B');

                string[] columns = jnlLines[0].Split('\u001A');
                for (int k = 1; k < jnlLines.Length; k++)
                {
                    DataRow dr = tbl.NewRow();
                    string[] values = jnlLines[k].Split('\u001A');
                    for (int m = 0; m < columns.Length; m++)
                    {
                        // Values are set as strings by column name. Every listed column must exist
                        // in tbl, and each line needs at least as many values as there are
                        // columns.
                        dr[columns[m]] = values[m];
                    }
                    tbl.Rows.Add(dr);
                }
            }
            
            return tbl;
        }


        /// <summary>
        /// Writes script that rebuilds the table on the client. For columns id and name the column
        /// line is &lt;id&gt;_dt.columns = 'id' + delim1A + 'name';, and each row is written the
        /// same way with escaped values. The datecode is read from the database so the client can
        /// match it against the datecode file.
        /// </summary>
        public void write_JS_Datatable(DataTable DataTable)
        {
            long datecode = get_datecode();

            StreamWriter sw = new StreamWriter(dScriptsPath + getDScriptName() + ".js");

            sw.WriteLine(_id + "_dt = new CDataTable();");
            sw.WriteLine(_id + "_dt.sql_id = " + _sqlid.ToString() + ";");
            sw.WriteLine(_id + "_dt.datecode = '" + datecode.ToString() + "';");

            string databuffer = "";
            for (int k = 0; k < DataTable.Columns.Count; k++)
            {
                if (k > 0) databuffer = databuffer + " + delim1A + ";
                databuffer = databuffer + "'" + DataTable.Columns[k].ColumnName + "'";
            }
            sw.WriteLine(_id + "_dt.columns = " + databuffer + ";");

            for (int i = 0; i < DataTable.Rows.Count; i++)
            {
                databuffer = "";
                for (int k = 0; k < DataTable.Columns.Count; k++)
                {
                    if (k > 0) databuffer += " + delim1A + ";

                    // Appending "" turns DBNull into an empty string.
                    string value = DataTable.Rows[i][k] + "";
                    databuffer = databuffer + "'" + getJSstring(value) + "'";
                }
                sw.WriteLine(_id + "_dt.rows[" + i.ToString() + "] = " + databuffer + ";");
            }
            // Notifies the client only when the onload queue exists.
            sw.WriteLine("if(CStorage_onloads != null) CStorage_ontable_loaded('" + _id + "');");

            sw.Close();
        }

        /// <summary>
        /// The datecode file holds only a comparator call, so the client can check whether its
        /// cached table is out of date without loading the data.
        /// </summary>
        public void write_JS_Datecode()
        {
            long datecode = get_datecode();

            StreamWriter sw = new StreamWriter(dScriptsPath + getDScriptDatecodeName() + ".js");

            sw.WriteLine("if(CStorage_onloads != null) CStorage_datecode_comparator('" + _id + "', '" + datecode.ToString() + "');");

            sw.Close();
        }

        /// <summary>
        /// Loads the dscript row for the current sql_id, changes its datecode and saves it. The
        /// command builder derives the UPDATE from the select. Throws if no row exists for the id.
        /// </summary>
        public void update_datecode(long datecode)
        {
            myConnection = new SqlConnection(_connectionString);
            DataSet myDataSource = new DataSet();
            string strSql = "select * from dscript where sql_id = @sql_id";
            SqlDataAdapter myAdapter = new SqlDataAdapter(strSql, myConnection);
            myAdapter.SelectCommand.Parameters.AddWithValue("@sql_id", _sqlid);
            SqlCommandBuilder myCommandBuilder = new SqlCommandBuilder(myAdapter);
            myAdapter.Fill(myDataSource);

            DataTable dtable = myDataSource.Tables[0];
            DataRow drow = dtable.Rows[0];

            drow["datecode"] = datecode;
            myAdapter.Update(myDataSource);
        }

        public void update_datecode()
        {
            // Uses the current time in ticks, so each update stores a larger value than the one
            // before, as long as the clock does not go back.
            update_datecode(DateTime.Now.Ticks);
        }


        private string getDScriptName()
        {
            return _id + "." + _domainid + "." + _userid + "." + _sqlid;
        }

        private string getDScriptDatecodeName()
        {
            return _id + "_datecode" + "." + _domainid + "." + _userid + "." + _sqlid;
        }

        /// <summary>
        /// True only when the stored datecode equals the given one exactly.
        /// </summary>
        public bool isLatestDataTable(long datecode)
        {
            if (get_datecode() == datecode) return true;
            else return false;
        }

        /// <summary>
        /// A plain, case-sensitive substring test against the lowercased SqlString. Table names
        /// must be passed in lowercase, and "order" also matches a query on "orders".
        /// </summary>
        public bool isAffected(string[] tables)
        {
            foreach (string table in tables)
            {
                if (SqlString.IndexOf(table) != -1) return true;
            }

            return false;
        }

        public long get_datecode()
        {
            myConnection = new SqlConnection(_connectionString);
            DataSet myDataSource = new DataSet();
            string strSql = "select * from dscript where sql_id = @sql_id";
            SqlDataAdapter myAdapter = new SqlDataAdapter(strSql, myConnection);
            myAdapter.SelectCommand.Parameters.AddWithValue("@sql_id", _sqlid);
            SqlCommandBuilder myCommandBuilder = new SqlCommandBuilder(myAdapter);
            myAdapter.Fill(myDataSource);

            DataTable dtable = myDataSource.Tables[0];

            return Convert.ToInt64(dtable.Rows[0]["datecode"]);
            
        }

        /// <summary>
        /// Tries the current connection string first. On failure it rewrites it to User
        /// Instance=False and retries with an unfiltered select. The rewrite keeps the text up to
        /// "User Instance=" and drops everything after it, so "...;Integrated Security=True;User
        /// Instance=True" becomes "...;Integrated Security=True;User Instance=False". Returns false
        /// only when both attempts fail.
        /// </summary>
        public bool testUserInstance()
        {
            myConnection = new SqlConnection(_connectionString);
            DataSet myDataSource = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter("select * from domain where domain_id = 0", myConnection);
            try
            {
                myAdapter.Fill(myDataSource);

                return true;
            }
            catch (Exception e)
            {

                string str = _connectionString;
                string par = "User Instance=";
                str = str.Substring(0, (str.IndexOf(par)+par.Length));
                _connectionString = str + "False";

                try   // for remote hosting
                {
                    myConnection = new SqlConnection(_connectionString);
                    myAdapter = new SqlDataAdapter("Select * from domain", myConnection);
                    myAdapter.Fill(myDataSource);

                    return true;
                }
                catch (Exception er)
                {
                }
                return false;
            }
        }

        /// <summary>
        /// Probes write access by storing the current ticks in the datecode of the domain row with
        /// id 0. Any failure, including a missing row, returns false.
        /// </summary>
        public bool write_enabled_test()
        {
            try
            {
                myConnection = new SqlConnection(_connectionString);
                DataSet myDataSource = new DataSet();
                SqlDataAdapter myAdapter = new SqlDataAdapter("select * from domain where domain_id = 0", myConnection);
                SqlCommandBuilder myCommandBuilder = new SqlCommandBuilder(myAdapter);
                myAdapter.Fill(myDataSource);

                DataTable dtable = myDataSource.Tables[0];
                DataRow drow = dtable.Rows[0];

                drow["datecode"] = DateTime.Now.Ticks;
                myAdapter.Update(myDataSource);

                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// ExecuteScalar yields null when no row matches. The ToString call then throws, and the
        /// catch inserts a new row and returns its id. The connection is closed on both paths.
        /// </summary>
        private string get_sqlid()
        {
            myConnection = new SqlConnection(_connectionString);
            myConnection.Open();
            string strSelect = "select sql_id from dscript where sqlstring = @sqlstring";
            SqlCommand myCommand = new SqlCommand(strSelect, myConnection);
            myCommand.Parameters.AddWithValue("@sqlstring", _sqlstring);
            try
            {
                string sid = myCommand.ExecuteScalar().ToString();
                myConnection.Close();
                return sid;
            }
            catch
            {
                try
                {
                    return insertDscriptRow(_sqlstring);
                }
                finally
                {
                    myConnection.Close();
                }
            }
        }

        /// <summary>
        /// Runs on myConnection, which must already be open; get_sqlid opens it. Values are
        /// inserted by position as sql_id, datecode, sqlstring.
        /// </summary>
        public string insertDscriptRow(string sqlstring)
        {
            long sql_id = getDscriptPriKey();
            string datecode = DateTime.Now.Ticks.ToString();
            
            string sqlcommand = "insert into dscript values (" + sql_id + ", " + datecode + ", @sqlstring);";

            SqlCommand myCommand = new SqlCommand(sqlcommand, myConnection);
            myCommand.Parameters.AddWithValue("@sqlstring", sqlstring ?? "");
            myCommand.ExecuteNonQuery();

            return sql_id.ToString();
        }

        /// <summary>
        /// The next id is the current maximum plus one, so 7 gives 8. When the query yields no
        /// usable value the cast fails and 0 is returned, so the first row gets id 0.
        /// </summary>
        private long getDscriptPriKey()
        {
            string strSelect = "select max(sql_id) from dscript;";

            SqlCommand sqlComm = new SqlCommand(strSelect, myConnection);

                
            try
            {
                return (long)sqlComm.ExecuteScalar() + 1;
            }
            catch
            {
                return 0;
            }
        }
    }
}
