/*
 * Renders controls into a string with no request, so they produce their design-time preview
 * instead of runtime output, and checks that preview markup.
 */
using System.IO;
using System.Web.UI;
using TorsaVel.Lib.Controls;
using Xunit;

namespace TorsaVel.Lib.Tests
{
	/// <summary> With no HttpContext the controls render their design-time preview, as in Visual Studio's designer. </summary>
	public class DesignTimeTests
	{
		/// <summary>
		/// RenderControl writes the control's markup through the HtmlTextWriter into the
		/// StringWriter.
		/// </summary>
		static string Render(Control control)
		{
			var text = new StringWriter();
			control.RenderControl(new HtmlTextWriter(text));
			return text.ToString();
		}

		[Fact]
		public void MenuGroupPreviewShowsItsTitlesAndWritesNoDScript()
		{
			var menu = new CMenuGroup { ID = "menu1", RuntimeUpdate = true };
			menu.CMenus.Add(new CMenu_ { Title = "File" });
			menu.CMenus.Add(new CMenu_ { Title = "View" });
			// RuntimeUpdate is set, yet the preview must show the titles, each followed by two
			// non-breaking spaces, rather than write a DScript.
			string html = Render(menu);
			Assert.Contains("<div id='menu1'", html);
			Assert.Contains("File&nbsp;&nbsp;View&nbsp;&nbsp;", html);
			// A menu group with no menus must say so in its preview.
			Assert.Contains("Empty Menu", Render(new CMenuGroup { ID = "menu2" }));
		}

		[Fact]
		public void DialogPreviewShowsItsTextUnresolved()
		{
			string html = Render(new CDialog { ID = "dialog1", Title = "Title", Text = "#include file='x.htm'" });
			Assert.Contains("<table id='dialog1'", html);
			// The include directive must appear as written, not be read from disk.
			Assert.Contains("#include file='x.htm'", html);
		}
	}
}
