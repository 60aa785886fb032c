/*
 * Fetches the running example site as raw HTML and checks the exact markup and scripts the
 * controls write on the server: feature tests, iframes, include text, and the menu and tab
 * DScripts. Only the site from the shared BrowserFixture is used; no browser is driven.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace TorsaVel.Lib.Tests
{
	/// <summary> The example page as Mono's ASP.NET serves it behind nginx. </summary>
	[Collection("site")]
	public class SiteTests
	{
		readonly SiteFixture site;
		public SiteTests(BrowserFixture browser) { site = browser.Site; }

		[Fact]
		public void FeaturesRendersItsTestsAndTheBrowserCapabilities()
		{
			string page = site.Get("default.aspx");
			foreach (string test in new[] { "Cookies", "PageCache", "PopupWindow" })
				Assert.Contains("<td id='Testing_" + test + "_score' width='111' bordercolorlight='#FFFFFF'>Testing...</td>", page);
			Assert.Contains("<noscript>", page);
			Assert.Contains("Browser Capabilities", page);
			// The version cell must hold a number of the form digits.digits.
			Assert.Matches("<td [^>]*>EcmaScriptVersion</td>\\s*<td [^>]*>\\d+\\.\\d+</td>", page);
			// The feature control's onload call carries its id and four flags exactly as rendered.
			Assert.Contains("CFeatures_onload(\"features1\", false, true, true, true );", page);
		}

		[Fact]
		public void IFramesAreSizedInPercentUnlessInPxAndHidden()
		{
			string page = site.Get("default.aspx");
			Assert.Contains("<iframe id='iframe1' src='include/dialog.htm' border='0' frameborder='0' scrolling='yes' style='Z-INDEX: 2; POSITION: absolute; LEFT: 450px; WIDTH: 20%; TOP: 230px; HEIGHT: 15%; visibility: visible'>", page);
			// The second iframe keeps pixel sizes and starts hidden.
			Assert.Contains("scrolling='no' style='Z-INDEX: 2; POSITION: absolute; LEFT: 450px; WIDTH: 300px; TOP: 400px; HEIGHT: 100px; visibility: hidden'>", page);
		}

		[Fact]
		public void DialogTextComesFromItsIncludeFile()
		{
			Assert.Contains("<p id='dialog_included'>This dialog text comes from include/dialog.htm.</p>", site.Get("default.aspx"));
			string missing = site.Get("missing_include.aspx");
			// A missing include file yields an error message in the page instead of a failed
			// request.
			Assert.Contains("Error: The include file could not be found!", missing);
		}

		[Fact]
		public void MenuAndTabGroupsWriteTheirDScriptsAtRuntime()
		{
			string page = site.Get("default.aspx");
			Assert.Contains("src='/torsavel.lib/dscripts/.default.menu1.js'", page);
			// The inline script starts after a CRLF and a tab.
			Assert.Contains("<script language='JavaScript'>\r\n\tCMenuGroupRendering();", page);
			Assert.Contains("CTabGroupRendering('120px', '400px', 'demo_log(\\\"tab group\\\")');", page);

			// CRLF is folded to \n so the multi-line expectations below match.
			string menu = site.Get("torsavel.lib/dscripts/.default.menu1.js").Replace("\r\n", "\n");
			Assert.StartsWith("CMenuGroup_preloads.length = 0;", menu);
			// report.txt is the first child of File's second item, hence cMenuCol[1].cMenuCol[0].
			Assert.Contains("subcMenu = new CMenu('report.txt', 'demo_log(\\\"File/Recent/report.txt\\\")', '', 130, false, 'None', false, '');\ncMenu.cMenuCol[1].cMenuCol[0] = subcMenu;", menu);
			// A separator is an item with an empty title and true as its fifth argument.
			Assert.Contains("subcMenu = new CMenu('', '', '', 130, true, 'None', false, '');", menu);
			Assert.Contains("new CMenu('Small', '', '', 130, false, 'Radio', true, 'size');", menu);
			// Each of the two top-level menus is pushed onto CMenuGroup_preloads once.
			Assert.Equal(2, Regex.Matches(menu, "CMenuGroup_preloads\\[CMenuGroup_preloads.length\\] = cMenu;").Count);

			string tabs = site.Get("torsavel.lib/dscripts/.default.tabs1.js");
			// The tab text from the include file keeps its markup, with the apostrophe and quotes
			// escaped for a single-quoted JavaScript string.
			Assert.Contains("cTab = new CTab('Second', 'demo_log(\\\"tab Second\\\")', '', '10px', '<b>Second tab</b> from an include file: it\\'s \\\"quoted\\\".');", tabs);
		}
	}
}
