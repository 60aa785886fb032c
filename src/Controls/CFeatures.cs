/*
 * Renders a browser feature check panel as a three-row HTML table: one cell of per-feature result
 * tables, a spacer row, and an optional table of server-detected browser capabilities. The
 * Testing_* flags choose which feature tables RenderRuntime writes, and each Test_Failed_* string
 * supplies the href of that table's Resolve link. JavaScript is judged in markup alone through a
 * script block and a noscript block. The cookie, page cache and popup tables start hidden with a
 * Testing... score. OnPreRenderLib registers the client libraries and queues a CFeatures_onload
 * call carrying the control ID, the silent flag and the popup, cookie and page cache flags.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls; 

namespace TorsaVel.Lib.Controls
{
    public class CFeatures : ControlBaseEx
    {
        /// <summary>
        /// When true, the script-written Passed row of the JavaScript test is left out. The value
        /// is also passed to the client onload call as its second argument.
        /// </summary>
        private bool _Mode_Testing_Silent;
        /// <summary>
        /// When true, RenderRuntime skips the capabilities table and Request.Browser is never read.
        /// </summary>
        private bool _Mode_Capabilities_Silent;
        /// <summary>
        /// Switches on the JavaScript test rows; unlike the other test flags, this one is not
        /// passed to the client onload call.
        /// </summary>
        private bool _Testing_JavaScript;
        /// <summary>
        /// Href of the Resolve link in the noscript Failed row; a null value concatenates as an
        /// empty string, giving href=''.
        /// </summary>
        private string _Test_Failed_JavaScript;
        /// <summary>
        /// Each of the page cache, cookie and popup flags does two things: it emits its hidden
        /// result table and it is passed as a true/false argument to the client onload call.
        /// </summary>
        private bool _Testing_PageCache;
        /// <summary>
        /// Href written into the Resolve link of the Testing_PageCache_link cell.
        /// </summary>
        private string _Test_Failed_PageCache;
        private bool _Testing_Cookies;
        /// <summary>
        /// Href written into the Resolve link of the Testing_Cookies_link cell.
        /// </summary>
        private string _Test_Failed_Cookies;
        private bool _Testing_PopupWindow;
        /// <summary>
        /// Href written into the Resolve link of the Testing_PopupWindow_link cell.
        /// </summary>
        private string _Test_Failed_PopupWindow;


        // Id of a control
        public override string ID
        { 
            get{ return _id;}
            set{_id = value;}
        }
        //End Id of a control
        //Silent testing
        public bool Mode_Testing_Silent
        {
            get{return _Mode_Testing_Silent;}
            set{_Mode_Testing_Silent = value;}
        }
        //Silent capabilities
        public bool Mode_Capabilities_Silent
        {
            get{return _Mode_Capabilities_Silent;}
            set{_Mode_Capabilities_Silent = value;}
        }
        //End Silent capabilities
        //Testing JavaScript
        public bool Testing_JavaScript
        {
            get{return _Testing_JavaScript;}
            set{_Testing_JavaScript = value;}
        }
        public string Test_Failed_JavaScript
        {
            get{return _Test_Failed_JavaScript;}
            set{_Test_Failed_JavaScript = value;}
        }
        //Finish Testing JavaScript
        //Testing PageCache
        public bool Testing_PageCache
        {
            get{return _Testing_PageCache;}
            set{_Testing_PageCache = value;}
        }
        public string Test_Failed_PageCache
        {
            get{return _Test_Failed_PageCache;}
            set{_Test_Failed_PageCache = value;}
        }
        //Finish Testing PageCache
        //Testing Cookies
        public bool Testing_Cookies
        {
            get{return _Testing_Cookies;}
            set{_Testing_Cookies = value;}
        }
        public string Test_Failed_Cookies
        {
            get{return _Test_Failed_Cookies;}
            set{_Test_Failed_Cookies = value;}
        }
 
        //Testing PopupWindow
        public bool Testing_PopupWindow
        {
            get{return _Testing_PopupWindow;}
            set{_Testing_PopupWindow = value;}
        }
        public string Test_Failed_PopupWindow
        {
            get{return _Test_Failed_PopupWindow;}
            set{_Test_Failed_PopupWindow = value;}
        }
        //Finish Testing Popup Window
        
        protected override void RenderDesignMode() 
        {
        }

        // RenderRuntime() - This procedure renders the control in the HTML stream
        protected override void RenderRuntime() 
        {
            // The outer table's first cell holds every enabled feature table, stacked in the order
            // JavaScript, cookies, page cache, popup window; the capabilities table sits in the
            // third row, after a spacer row.
            output.WriteLine("<table border='0' width='58%' cellspacing='0' cellpadding='0' height='104'>");
            output.WriteLine("	<tr>");
            output.WriteLine("		<td height='44'>");

            //Define browser capabilities
            System.Web.HttpBrowserCapabilities cap;

            //Test JavaScript
            if (_Testing_JavaScript)
            {
                // A browser with scripting on runs this document.write and shows the Passed row,
                // while one with scripting off ignores the script and shows the noscript Failed
                // row instead. In silent mode only the noscript part is written, so a browser with
                // scripting on shows nothing for this test.
                if (!(_Mode_Testing_Silent))
                {
                    output.WriteLine("<script>");
                    output.WriteLine("document.write(\"<table border='1' width='100%' style='font-family: Verdana; font-size: 10pt' cellspacing='0'>\");");
                    output.WriteLine("document.write(\"			<tr>\");");
                    output.WriteLine("document.write(\"				<td width='60%' bordercolorlight='#FFFFFF'>Test if JavaScript is enabled</td>\");");
                    output.WriteLine("document.write(\"				<td width='111' bordercolorlight='#FFFFFF'>Passed</td>\");");
                    output.WriteLine("document.write(\"				<td bordercolorlight='#FFFFFF'>&nbsp;</td>\");");
                    output.WriteLine("document.write(\"			</tr>\");");
                    output.WriteLine("document.write(\"		</table>\");");
                    output.WriteLine("</script>");
                }
                // Written whatever the silent mode, since a browser without scripting can only
                // report through plain markup.
                output.WriteLine("<noscript>");
                output.WriteLine("		<table border='1' width='100%' style='font-family: Verdana; font-size: 10pt' cellspacing='0'>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Test if JavaScript is enabled</td>");
                output.WriteLine("				<td width='111' bordercolorlight='#FFFFFF'>Failed</td>");
                output.WriteLine("				<td bordercolorlight='#FFFFFF'><a href='" + _Test_Failed_JavaScript + "'>Resolve</a></td>");
                output.WriteLine("			</tr>");
                output.WriteLine("		</table>");
                output.WriteLine("</noscript>");
            }
            //End Test JavaScript

            //Test Cookies
            if (_Testing_Cookies)
            {
                // The table starts with visibility hidden and a Testing... score. Its ids
                // Testing_Cookies, Testing_Cookies_score and Testing_Cookies_link are fixed
                // strings, not built from the control's ID.
                output.WriteLine("		<table id='Testing_Cookies' border='1' width='100%' style='font-family: Verdana; font-size: 10pt; visibility: hidden;' cellspacing='0'>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Test if Cookies are enabled</td>");
                output.WriteLine("				<td id='Testing_Cookies_score' width='111' bordercolorlight='#FFFFFF'>Testing...</td>");
                output.WriteLine("				<td id='Testing_Cookies_link' bordercolorlight='#FFFFFF'><a href='" + _Test_Failed_Cookies + "'>Resolve</a></td>");
                output.WriteLine("			</tr>");
                output.WriteLine("		</table>");
            }
            //End Test Cookies

            //Test Page Cache
            if (_Testing_PageCache)
            {
                // Same hidden layout as the cookie table, with ids prefixed Testing_PageCache; its
                // label checks that page caching is off.
                output.WriteLine("		<table id='Testing_PageCache' border='1' width='100%' style='font-family: Verdana; font-size: 10pt; visibility: hidden;' cellspacing='0'>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Test if Page Caching is off</td>");
                output.WriteLine("				<td id='Testing_PageCache_score' width='111' bordercolorlight='#FFFFFF'>Testing...</td>");
                output.WriteLine("				<td id='Testing_PageCache_link' bordercolorlight='#FFFFFF'><a href='" + _Test_Failed_PageCache + "'>Resolve</a></td>");
                output.WriteLine("			</tr>");
                output.WriteLine("		</table>");
            }
            //End Test Page Cache

            //Test PopupWindow
            if (_Testing_PopupWindow)
            {
                // Same hidden layout again, with ids prefixed Testing_PopupWindow, for the popup
                // window check.
                output.WriteLine("		<table id='Testing_PopupWindow' border='1' width='100%' style='font-family: Verdana; font-size: 10pt; visibility: hidden;' cellspacing='0'>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Test if Popup Windows are allowed</td>");
                output.WriteLine("				<td id='Testing_PopupWindow_score' width='111' bordercolorlight='#FFFFFF'>Testing...</td>");
                output.WriteLine("				<td id='Testing_PopupWindow_link' bordercolorlight='#FFFFFF'><a href='" + _Test_Failed_PopupWindow + "'>Resolve</a></td>");
                output.WriteLine("			</tr>");
                output.WriteLine("		</table>");
            }
            //End Test PopupWindow

            output.WriteLine("		</td>");
            output.WriteLine("	</tr>");
            output.WriteLine("	<tr>");
            output.WriteLine("		<td>&nbsp;</td>");
            output.WriteLine("	</tr>");
            output.WriteLine("	<tr>");
            output.WriteLine("		<td>");

            //Show Browser Capabilities
            if (!(_Mode_Capabilities_Silent))
            {
                // Request.Browser is read only in this branch, so cap stays unassigned when
                // capabilities are silent. Each row below shows the ToString of one
                // HttpBrowserCapabilities property: True or False for the flags, and a dotted
                // number for the version values.
                cap = this.Page.Request.Browser;

                output.WriteLine("		<table border='1' width='100%' style='font-family: Verdana; font-size: 10pt' cellspacing='0'>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF' style='color: #FFFFFF; background-color: #008080'>Browser Capabilities</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF' style='color: #FFFFFF; background-color: #008080'>Results</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>ActiveX Controls</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.ActiveXControls.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Background Sounds</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.BackgroundSounds.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Browser</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.Browser.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Can Send Mail</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.CanSendMail.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Clr Version</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.ClrVersion.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Cookies</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.Cookies.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Crawler</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.Crawler.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>EcmaScriptVersion</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.EcmaScriptVersion.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Frames</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.Frames.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Gateway Major Version</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.GatewayMajorVersion.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Gateway Minor Version</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.GatewayMinorVersion.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Is Color</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.IsColor.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>JavaApplets</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.JavaApplets.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Platform</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.Platform.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>W3C Dom Version</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.W3CDomVersion.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Screen Bit Depth</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.ScreenBitDepth.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("			<tr>");
                output.WriteLine("				<td width='60%' bordercolorlight='#FFFFFF'>Version</td>");
                output.WriteLine("				<td width='231' bordercolorlight='#FFFFFF'>" + cap.Version.ToString() + "</td>");
                output.WriteLine("			</tr>");
                output.WriteLine("		</table>");
            }
            //End Show Browser Capabilities

            output.WriteLine("		</td>");
            output.WriteLine("	</tr>");
            output.WriteLine("</table>");
        }

        

		/// <summary>
		/// Registers the client libraries CCommon, CHtmlElement, CFeatures and CTable through
		/// Rendering, then builds this instance's ending script.
		/// </summary>
		protected override void OnPreRenderLib() 
        {
            Rendering.StartupLibJsFile("CCommon");
            Rendering.StartupLibJsFile("CHtmlElement");
            Rendering.StartupLibJsFile("CFeatures");
            Rendering.StartupLibJsFile("CTable");

            // The flags are turned into lowercase true/false by hand because bool.ToString gives
            // True/False, which JavaScript would read as undefined identifiers rather than
            // booleans.
            string Mode_Testing_Silent;
            string Testing_Popup;
            string Testing_Cookies;
            string Testing_PageCache;
            if(_Mode_Testing_Silent)
                Mode_Testing_Silent = "true";
            else
                Mode_Testing_Silent = "false";
            if (_Testing_PopupWindow)
                Testing_Popup = "true";
            else
                Testing_Popup = "false";
            if (_Testing_Cookies)
                Testing_Cookies = "true";
            else
                Testing_Cookies = "false";
            if (_Testing_PageCache)
                Testing_PageCache = "true";
            else
                Testing_PageCache = "false";

            string strScript = "";
            // Queues the call as a string on the global CFeatures_onloads array instead of running
            // it. For example, ID feat1 with silent off, popup on, cookies off and cache on yields
            // CFeatures_onloads[CFeatures_onloads.length] = 'CFeatures_onload("feat1", false,
            // true, false, true );';
            strScript += "CFeatures_onloads[CFeatures_onloads.length] = 'CFeatures_onload(\"" + _id + "\", " + Mode_Testing_Silent + ", " + Testing_Popup + ", " + Testing_Cookies + ", " + Testing_PageCache + " );'; ";
            strScript += "\r\n";
			// The inherited _onload script is appended as-is after the queued call, each on its
			// own line.
			strScript += _onload;
			strScript += "\r\n";
            // Registered as ending script under the key formed from the control ID plus _onload.
            Rendering.EndingJsCode(_id + "_onload", strScript);
		}

		/// <summary>
		/// These prerender stages add nothing for this control; all of its script comes from
		/// OnPreRenderLib.
		/// </summary>
		protected override void OnPreRenderDependGlobal() 
        {
		}

		protected override void OnPreRenderDependUnique() 
        {
		}
  
        protected override void OnPreRenderDScript() 
        {
		}

		protected override void OnPreRenderMods() 
        {
		}

		protected override void OnPreRenderControl() 
        {
		}

		protected override void OnPreRenderOnload() 
        {
		}
        
    }
}
