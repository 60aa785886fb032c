/*
 * Exercises CStorage through the running example site: a test page answers as key=value lines, the
 * DScript URLs serve a stored table and its datecode as JavaScript, a journal string is parsed
 * into a DataSet directly, and an open page is watched for a change made from a second tab. All
 * tests share the one BrowserFixture of the "site" collection, so the site, its database and the
 * browser's windows carry over between tests and into the other classes of that collection.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using OpenQA.Selenium;
using Xunit;

namespace TorsaVel.Lib.Tests
{
	/// <summary> CStorage against the SQL Server stand-in that the example site starts. </summary>
	[Collection("site")]
	public class CStorageTests
	{
		readonly BrowserFixture browser;
		public CStorageTests(BrowserFixture browser) { this.browser = browser; }

		/// <summary>
		/// Returns the text after "key=" on the line that begins with it; Multiline lets ^ and $
		/// match at each line, and a missing key gives an empty string.
		/// </summary>
		string Value(string page, string key)
		{
			return Regex.Match(page, "^" + key + "=(.*)$", RegexOptions.Multiline).Groups[1].Value;
		}

		[Fact]
		public void SqlStringGetsTheNextSqlIdAndKeepsItsOwn()
		{
			// The ticks make the statement text new to the site, so the first request has to be
			// given an id rather than find one already given.
			string unique = "select * from city where city_id = " + DateTime.Now.Ticks;
			long first = long.Parse(Value(browser.Site.Get("cstorage_test.aspx?sql=" + Uri.EscapeDataString(unique)), "sqlid"));
			// Upper-casing the same statement must still give the first id, while appending a
			// clause must give the next one, first + 1, so nothing else may take an id between
			// these requests.
			Assert.Equal(first.ToString(), Value(browser.Site.Get("cstorage_test.aspx?sql=" + Uri.EscapeDataString(unique.ToUpper())), "sqlid"));
			Assert.Equal((first + 1).ToString(), Value(browser.Site.Get("cstorage_test.aspx?sql=" + Uri.EscapeDataString(unique + " or 1 = 1")), "sqlid"));
		}

		[Fact]
		public void DatecodeAndDatabaseTestsAnswer()
		{
			string page = browser.Site.Get("cstorage_test.aspx?sql=" + Uri.EscapeDataString("select name from city"));
			Assert.Equal("True,False", Value(page, "affected"));
			Assert.Equal("True,False", Value(page, "latest"));
			Assert.Equal("True", Value(page, "userinstance"));
			Assert.Equal("True", Value(page, "writeenabled"));
			// With dead=1 the same page must report the user-instance check as failed.
			Assert.Equal("False", Value(browser.Site.Get("cstorage_test.aspx?dead=1"), "userinstance"));
		}

		[Fact]
		public void TableAndDatecodeDScriptsHoldTheDatabasesTable()
		{
			// The sql id comes from the storage script link in default.aspx, so the DScript URLs
			// below ask for the id the server gave storage1.
			string sqlId = Regex.Match(browser.Site.Get("default.aspx"), "dscripts/storage1\\.0\\.0\\.(\\d+)\\.js").Groups[1].Value;
			string table = browser.Site.Get("TorsaVel.Lib/DScripts/storage1.0.0." + sqlId + ".js");
			Assert.StartsWith("storage1_dt = new CDataTable();", table);
			Assert.Contains("storage1_dt.sql_id = " + sqlId + ";", table);
			Assert.Contains("storage1_dt.columns = 'city_id' + delim1A + 'name' + delim1A + 'visitors';", table);
			Assert.Contains("storage1_dt.rows[1] = '2' + delim1A + 'St. John\\u0027s' + delim1A + '20';", table);
			string datecode = Regex.Match(table, "storage1_dt.datecode = '(\\d+)';").Groups[1].Value;
			// The datecode script must carry the same datecode as the table script and call the
			// comparator only when CStorage_onloads is not null.
			Assert.Equal("if(CStorage_onloads != null) CStorage_datecode_comparator('storage1', '" + datecode + "');",
				browser.Site.Get("TorsaVel.Lib/DScripts/storage1_datecode.0.0." + sqlId + ".js").Trim());

			// Backslashes, a newline, a closing script tag and both quote kinds must all be
			// escaped so that evaluating the table script gives back this exact string.
			string value = "C:\\temp\\\n</script>'\"";
			sqlId = Value(browser.Site.Get("cstorage_test.aspx?sql=select+value&value=" + Uri.EscapeDataString(value)), "sqlid");
			table = browser.Site.Get("TorsaVel.Lib/DScripts/teststorage.0.0." + sqlId + ".js");
			browser.Open("default.aspx");
			// The local CStorage_onloads shadows any page variable of that name while eval runs
			// inside this function.
			Assert.Equal(value, browser.Script("var CStorage_onloads = null; eval(arguments[0]); return teststorage_dt.rows[0];", table));
		}

		[Fact]
		public void ExtractJSDataSetReadsOneJournalPerTable()
		{
			var dataSet = new DataSet();
			foreach (string name in new[] { "city", "domain", "absent" })
			{
				DataTable table = dataSet.Tables.Add(name);
				table.Columns.Add("id");
				table.Columns.Add("name");
			}
			// Worked example: city and domain are named, then each has a header and rows; city's
			// header is name then id, so row "Vienna","3" must land as id 3, name Vienna in the
			// DataSet's own column order. The absent table has no journal and must stay empty.
			string journal = "city\u001Adomain\u001Cname\u001Aid\u001BBerlin\u001A1\u001BVienna\u001A3\u001Cid\u001Aname\u001B0\u001Adefault";

			DataSet extracted = new TorsaVel.Lib.Controls.CStorage.CStorage().extract_JS_DataSet(journal, dataSet);
			Assert.Equal(new object[] { "3", "Vienna" }, extracted.Tables["city"].Rows[1].ItemArray);
			Assert.Equal(new object[] { "0", "default" }, extracted.Tables["domain"].Rows[0].ItemArray);
			Assert.Equal(2, extracted.Tables["city"].Rows.Count);
			Assert.Empty(extracted.Tables["absent"].Rows);
		}

		/// <summary>
		/// An element counts as gone once it is disabled or once reading it throws, which happens
		/// after its document is replaced.
		/// </summary>
		static bool Stale(IWebElement element)
		{
			try { return !element.Enabled; }
			catch (StaleElementReferenceException) { return true; }
		}

		[Fact]
		public void OpenPagePicksUpAChangeOnTheServer()
		{
			browser.Open("default.aspx");
			// read in one step: the page redraws the table when it loads it again
			Func<string> berlin = () => (string)browser.Script("var cells = document.querySelectorAll('#storage1_table td');" +
				"for (var i = 0; i < cells.length; i++) if (cells[i].textContent == 'Berlin') return cells[i + 1].textContent;");
			int visitors = int.Parse(berlin());
			// The first tab's handle, to return to after the second tab has posted back.
			string page = browser.Driver.CurrentWindowHandle;

			browser.Driver.SwitchTo().NewWindow(WindowType.Tab);
			browser.Open("default.aspx");
			IWebElement visit = browser.Find("visit");
			// The click in the second tab is what changes Berlin's visitors on the server.
			visit.Click();
			DateTime until = DateTime.Now.AddSeconds(10);
			while (!Stale(visit) && DateTime.Now < until)	// the postback's page has replaced this one
				System.Threading.Thread.Sleep(100);
			browser.Driver.Close();
			browser.Driver.SwitchTo().Window(page);

			until = DateTime.Now.AddSeconds(10);
			// Polls the first tab for up to 10 seconds; the page must pick up the change by
			// itself, and the count must rise by exactly one.
			while (berlin() == visitors.ToString() && DateTime.Now < until)
				System.Threading.Thread.Sleep(200);
			Assert.Equal((visitors + 1).ToString(), berlin());
		}
	}
}
