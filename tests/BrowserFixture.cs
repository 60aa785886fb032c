using System;
using System.Linq;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using Xunit;

namespace TorsaVel.Lib.Tests
{
	/// <summary> Debian's headless chromium through /usr/bin/chromedriver, on the example site. </summary>
	public class BrowserFixture : IDisposable
	{
		public readonly SiteFixture Site = new SiteFixture();
		public readonly ChromeDriver Driver;

		public BrowserFixture()
		{
			// Fixed paths of the Debian chromium and chromedriver packages.
			var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
			options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run",
				"--disable-background-networking", "--disable-component-update", "--disable-sync", "--window-size=1000,1000");
			// All browser log levels are kept so Open can look for severe entries.
			options.SetLoggingPreference(LogType.Browser, LogLevel.All);
			Driver = new ChromeDriver(ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver"), options);
		}

		/// <summary> Opens a page of the site, waits for its onload scripts and checks that none failed. </summary>
		public void Open(string path)
		{
			Driver.Navigate().GoToUrl(Site.BaseUrl + path);
			// A fixed half-second wait; errors from scripts that run later are not seen.
			System.Threading.Thread.Sleep(500);
			// A missing favicon is the only severe entry that is tolerated.
			var errors = Driver.Manage().Logs.GetLog(LogType.Browser).Where(entry => entry.Level == LogLevel.Severe && !entry.Message.Contains("favicon.ico")).ToList();
			Assert.True(errors.Count == 0, string.Join("\n", errors));
		}

		public IWebElement Find(string id) { return Driver.FindElement(By.Id(id)); }

		public string Log { get { return Find("log").Text; } }

		public object Script(string script, params object[] args) { return Driver.ExecuteScript(script, args); }

		public void Dispose()
		{
			// The browser is quit before the site it was using is stopped.
			Driver.Quit();
			Site.Dispose();
		}
	}

	/// <summary> One site and one browser for all the tests that need them. </summary>
	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<BrowserFixture> { }
}
