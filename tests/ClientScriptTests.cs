/*
 * Drives the example site's client-side controls in the shared chromium: each constructor opens
 * default.aspx afresh, and tests click, hover and drag with Selenium, then read the result from
 * element state or from the page's log element. Several tests go on to quotes.aspx to check that
 * titles, values and handler scripts with apostrophes, quotes and backslashes reach the page and
 * run intact. Both classes share one browser, so only the page load is fresh for each test.
 */
using System;
using OpenQA.Selenium;
using OpenQA.Selenium.Interactions;
using Xunit;

namespace TorsaVel.Lib.Tests
{
	/// <summary> The menu, tabs and clock as a visitor sees them in chromium. </summary>
	[Collection("site")]
	public class MenuTabClockTests
	{
		readonly BrowserFixture browser;
		/// <summary>
		/// Opening the page also fails the test on any severe console error and gives each test an
		/// empty log.
		/// </summary>
		public MenuTabClockTests(BrowserFixture browser) { this.browser = browser; browser.Open("default.aspx"); }

		/// <summary>
		/// Matches the exact title anywhere under the menu bar, open popups included; the title
		/// sits inside single quotes in the XPath, so titles holding one are found with literal
		/// XPath instead.
		/// </summary>
		IWebElement MenuEntry(string title)
		{
			return browser.Driver.FindElement(By.XPath("//div[@class='xmenu_bar']//span[text()='" + title + "']"));
		}

		[Fact]
		public void MenuOpensItsItemsAndRunsAnAction()
		{
			Assert.True(MenuEntry("File").Displayed);
			Assert.True(MenuEntry("View").Displayed);
			// No popup may exist before a menu title is clicked.
			Assert.Empty(browser.Driver.FindElements(By.ClassName("xmenu_popup")));

			MenuEntry("File").Click();
			Assert.Single(browser.Driver.FindElements(By.ClassName("xmenu_separator")));
			// Hovering Recent must open its submenu without a click.
			new Actions(browser.Driver).MoveToElement(MenuEntry("Recent")).Perform();
			Assert.True(MenuEntry("report.txt").Displayed);
			MenuEntry("Open").Click();
			Assert.Contains("File/Open", browser.Log);
			// Running an action logs its path and must close every open popup.
			Assert.Empty(browser.Driver.FindElements(By.ClassName("xmenu_popup")));

			browser.Open("quotes.aspx");
			browser.Driver.FindElement(By.XPath("//span[text()=\"Tom's\"]")).Click();
			browser.Driver.FindElement(By.XPath("//span[text()=\"Say 'hi'\"]")).Click();
			// The expected text holds one real backslash, which the title and handler must carry
			// through their escaping.
			Assert.Equal("Tom's \\ menu", browser.Log);
		}

		[Fact]
		public void RadioItemClearsTheOthersOfItsGroup()
		{
			// Reads the mark beside a title: a filled circle for the chosen radio item, a check
			// mark for a checked item, empty otherwise.
			Func<string, string> mark = title => (string)browser.Script(
				"return arguments[0].parentNode.querySelector('.xmenu_mark').textContent;", MenuEntry(title));
			MenuEntry("View").Click();
			Assert.Equal("\u25CF", mark("Small"));
			Assert.Equal("\u2713", mark("Toolbar"));
			MenuEntry("Large").Click();
			MenuEntry("View").Click();
			Assert.Equal("", mark("Small"));
			// Choosing Large clears Small of the same group but leaves Toolbar, which is outside
			// that group, checked.
			Assert.Equal("\u25CF", mark("Large"));
			Assert.Equal("\u2713", mark("Toolbar"));
		}

		[Fact]
		public void TabStripShowsTheClickedTabsText()
		{
			var panel = browser.Driver.FindElement(By.ClassName("tab_panel"));
			Assert.Equal("Text of the first tab", panel.Text);
			browser.Driver.FindElement(By.XPath("//span[@class='tab' and text()='Second']")).Click();
			Assert.Equal("Second tab from an include file: it's \"quoted\".", panel.Text);
			// The tab's own handler logs before the group's handler.
			Assert.EndsWith("tab Second\ntab group", browser.Log);

			browser.Open("quotes.aspx");
			browser.Driver.FindElement(By.XPath("//span[contains(@class, 'tab') and text()=\"Tom's\"]")).Click();
			Assert.Equal("It's Tom's", browser.Driver.FindElement(By.ClassName("tab_panel")).Text);
			Assert.Equal("Tom's tab\ngroup's", browser.Log);
		}

		[Fact]
		public void ClockHandsTurnAboutTheDesignersCentre()
		{
			var face = browser.Find("Clk_face");
			// The face is 120 by 120 at 700,230, so its centre is 760,290.
			Assert.Equal(new System.Drawing.Point(700, 230), face.Location);
			Assert.Equal(new System.Drawing.Size(120, 120), face.Size);
			foreach (string hand in new[] { "Clk_hour", "Clk_minute", "Clk_second" })
				Assert.Equal("760,290", browser.Script("var hand = document.getElementById(arguments[0]);" +
					"return (parseFloat(hand.style.left) + parseFloat(hand.style.width) / 2) + ',' + (parseFloat(hand.style.top) + parseFloat(hand.style.height));", hand));
			string before = browser.Find("Clk_second").GetCssValue("transform");
			// Waiting over a second guarantees the second hand has moved on.
			System.Threading.Thread.Sleep(1100);
			Assert.NotEqual(before, browser.Find("Clk_second").GetCssValue("transform"));
		}
	}
}

namespace TorsaVel.Lib.Tests
{
	/// <summary> The buttons, dialog, combo box, calendar and feature checks as a visitor uses them in chromium. </summary>
	[Collection("site")]
	public class ControlScriptTests
	{
		readonly BrowserFixture browser;
		public ControlScriptTests(BrowserFixture browser) { this.browser = browser; browser.Open("default.aspx"); }

		IWebElement ByXPath(string xpath) { return browser.Driver.FindElement(By.XPath(xpath)); }

		[Fact]
		public void ImageButtonSwapsItsImagesAndRunsOnclickOnlyWhenEnabled()
		{
			var button = browser.Find("imgbtn1");
			Assert.Equal("An image button", button.GetAttribute("title"));
			new Actions(browser.Driver).MoveToElement(button).Perform();
			Assert.Contains("btn_over.gif", button.GetCssValue("background-image"));
			new Actions(browser.Driver).MoveToElement(browser.Find("log")).Perform();
			Assert.Contains("btn_out.gif", button.GetCssValue("background-image"));
			button.Click();
			browser.Find("imgbtn2").Click();
			Assert.Contains("imgbtn1", browser.Log);
			Assert.DoesNotContain("imgbtn2", browser.Log);
			// The disabled button shows its disabled image and its click logs nothing.
			Assert.Contains("btn_disabled.gif", browser.Find("imgbtn2").GetCssValue("background-image"));

			browser.Open("quotes.aspx");
			Assert.Equal("Don't", browser.Find("imgbtn3").GetAttribute("value"));
			Assert.Equal("Say \"hi\"", browser.Find("imgbtn3").GetAttribute("title"));
			browser.Find("imgbtn3").Click();
			Assert.Equal("it's me", browser.Log);
		}

		[Fact]
		public void DialogButtonRunsOnclick()
		{
			browser.Find("dlgbtn1").Click();
			Assert.EndsWith("dlgbtn1", browser.Log);

			browser.Open("quotes.aspx");
			Assert.Equal("Don't", browser.Find("dlgbtn2").GetAttribute("value"));
			browser.Find("dlgbtn2").Click();
			Assert.Equal("it's", browser.Log);
		}

		[Fact]
		public void DialogIsDraggedByItsHeaderAndClosedWithItsHandlers()
		{
			// The dialog's onload handler is the first to write to the log.
			Assert.StartsWith("dialog1 onload", browser.Log);
			var dialog = browser.Find("dialog1");
			System.Drawing.Point start = dialog.Location;
			new Actions(browser.Driver).DragAndDropToOffset(browser.Find("dlg_title"), 40, 30).Perform();
			// Dragging the title bar by 40,30 must move the whole dialog by exactly that offset.
			Assert.Equal(new System.Drawing.Point(start.X + 40, start.Y + 30), dialog.Location);

			ByXPath("//tr[@id='dialog1_header']//img").Click();
			// The close image runs preclose before close and then hides the dialog.
			Assert.EndsWith("dialog1 preclose\ndialog1 close", browser.Log);
			Assert.False(dialog.Displayed);
		}

		[Fact]
		public void ComboBoxListOpensFillsTheTextBoxAndClosesOnBlur()
		{
			var list = browser.Find("lstcombo1");
			var button = ByXPath("//table[@id='combo1']//img");
			Assert.False(list.Displayed);
			button.Click();
			Assert.True(list.Displayed);
			// The open list must be 60 pixels high.
			Assert.Equal(60, list.Size.Height);
			ByXPath("//select[@id='lstcombo1']/option[text()='Paris']").Click();
			Assert.Equal("Paris", browser.Find("txbcombo1").GetAttribute("value"));
			Assert.False(list.Displayed);

			button.Click();
			Assert.True(list.Displayed);
			// Clicking elsewhere blurs the list, which must close it.
			browser.Find("log").Click();
			Assert.False(list.Displayed);
		}

		[Fact]
		public void CalendarShowsTheMonthMovesAndRunsItsUpdates()
		{
			Func<string, string> value = name => ByXPath("//input[@name='" + name + "']").GetAttribute("value");
			DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			for (int i = 0; i < 12; i++, month = month.AddMonths(1))
			{
				// first is the weekday of day 1, Sunday being 0, and day d sits in cell first + d
				// - 1; for a month starting on Wednesday, day 1 is cal1_date_3 and day 31 is
				// cal1_date_33.
				int first = (int)month.DayOfWeek, days = DateTime.DaysInMonth(month.Year, month.Month);
				Func<int, string> cell = day => "cal1_date_" + (first + day - 1);
				Assert.Equal(month.ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture), value("cal1_month"));
				Assert.Equal(month.Year.ToString(), value("cal1_year"));
				if (first > 0)
					Assert.Equal("", value(cell(0)));
				Assert.Equal("1", value(cell(1)));
				Assert.Equal(days.ToString(), value(cell(days)));
				if (month.Month == 7)
					Assert.Equal("Independence Day", ByXPath("//input[@name='" + cell(4) + "']").GetAttribute("title"));
				if (month.Month == 11)
					Assert.Equal("Thanksgiving Day", ByXPath("//input[@name='" + cell(1 + (4 - first + 7) % 7 + 21) + "']").GetAttribute("title"));
				ByXPath("//img[contains(@onclick, 'CCalendar_nextMonth')]").Click();
				// Each step forward logs the new month and year.
				Assert.EndsWith("cal1 month " + month.AddMonths(1).Month + "/" + month.AddMonths(1).Year, browser.Log);
			}

			string log = browser.Log;
			ByXPath("//input[@name='cal1_date_36']").Click();
			// After twelve steps the calendar shows this month next year; cell 36 may be blank
			// there, and a blank cell must log nothing.
			if (value("cal1_date_36") == "")
				Assert.Equal(log, browser.Log);
			// Cell number first holds day 1, whose click logs its date in the "ddd MMM dd yyyy"
			// form.
			ByXPath("//input[@name='cal1_date_" + (int)month.DayOfWeek + "']").Click();
			Assert.EndsWith("cal1 date " + month.ToString("ddd MMM dd yyyy", System.Globalization.CultureInfo.InvariantCulture), browser.Log);

			browser.Open("quotes.aspx");
			// cal2 uses German month names and a first weekday header of "Son"; its next-month
			// handler logs just "month".
			Assert.Equal(DateTime.Today.ToString("MMMM", new System.Globalization.CultureInfo("de-DE")), value("cal2_month"));
			Assert.Equal("Son", ByXPath("//table[@id='cal2']//th").Text);
			ByXPath("//img[@onclick='CCalendar_nextMonth(\"cal2\")']").Click();
			Assert.Equal("month", browser.Log);
		}

		[Fact]
		public void FeaturesScoreTheBrowsersCookiesAndPageCache()
		{
			foreach (string test in new[] { "Cookies", "PageCache" })
			{
				Assert.Equal("Passed", browser.Find("Testing_" + test + "_score").Text);
				Assert.True(browser.Find("Testing_" + test).Displayed);
				// A passed test must show no help link.
				Assert.Empty(browser.Find("Testing_" + test + "_link").FindElements(By.TagName("a")));
			}
			Assert.Equal("Passed", ByXPath("//td[text()='Test if JavaScript is enabled']/following-sibling::td").Text);
			Assert.True(ByXPath("//td[text()='Browser Capabilities']").Displayed);
		}
	}
}
