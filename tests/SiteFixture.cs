/*
 * Copies the test pages into the example site's wwwroot, starts its run script in a new session on
 * three free loopback ports passed as PORT, FCGI_PORT and SQL_PORT, and polls default.aspx until a
 * complete page comes back. Get fetches any path as text for the tests; Dispose signals the whole
 * process group, waits, and deletes the copied pages.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

namespace TorsaVel.Lib.Tests
{
	/// <summary> Starts example/run on free loopback ports (with the test pages from tests/site) and stops it. </summary>
	public class SiteFixture : IDisposable
	{
		public readonly string Root, WwwRoot, BaseUrl;
		readonly Process site;
		readonly string[] testPages;

		public SiteFixture()
		{
			Root = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the test output directory until a parent holds example/run.
			while (!File.Exists(Path.Combine(Root, "example", "run")))
				Root = Path.GetDirectoryName(Root.TrimEnd('/'));
			WwwRoot = Path.Combine(Root, "example", "wwwroot");
			testPages = Directory.GetFiles(Path.Combine(Root, "tests", "site"));
			foreach (string page in testPages)
				File.Copy(page, Path.Combine(WwwRoot, Path.GetFileName(page)), true);

			int port = FreePort();
			BaseUrl = "http://127.0.0.1:" + port + "/";
			// setsid starts bash in its own session, so Dispose can signal every process it starts
			// as one group by the started process's id.
			var start = new ProcessStartInfo("setsid", "bash " + Path.Combine(Root, "example", "run")) { UseShellExecute = false };
			start.EnvironmentVariables["PORT"] = port.ToString();
			start.EnvironmentVariables["FCGI_PORT"] = FreePort().ToString();
			start.EnvironmentVariables["SQL_PORT"] = FreePort().ToString();
			site = Process.Start(start);

			DateTime until = DateTime.Now.AddMinutes(3);
			while (true)
			{
				try
				{
					if (Get("default.aspx").Contains("</html>")) break;
				}
				catch (Exception) when (DateTime.Now < until && !site.HasExited)
				{
					Thread.Sleep(1000);
				}
			}
		}

		/// <summary>
		/// Port 0 lets the system pick a free port, which is released at once so the site can bind
		/// it.
		/// </summary>
		public static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public string Get(string path)
		{
			using (var client = new HttpClient())
			{
				HttpResponseMessage response = client.GetAsync(BaseUrl + path).Result;
				// A non-success status throws, which the startup loop treats as not ready yet.
				response.EnsureSuccessStatusCode();
				return response.Content.ReadAsStringAsync().Result;
			}
		}

		public void Dispose()
		{
			// The negative id makes kill send TERM to the whole process group, after which the run
			// process gets up to 20 seconds to exit.
			Process.Start("kill", "-TERM -- -" + site.Id).WaitForExit();
			site.WaitForExit(20000);
			foreach (string page in testPages)
				File.Delete(Path.Combine(WwwRoot, Path.GetFileName(page)));
		}
	}
}
