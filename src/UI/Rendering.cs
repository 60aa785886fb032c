/*
 * Adds stylesheet links, script includes, inline scripts and div blocks to a page through its head
 * and ClientScriptManager. Names are lowercased and given their extension here, and library names
 * are prefixed with paths from the constructor. Startup variants register blocks emitted near the
 * start of the form, and Ending variants register startup scripts emitted near its end. Every
 * registration uses typeof(string) with the name as key, so a repeated key is ignored.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TorsaVel.Lib.UI
{
    public class Rendering
    {
        public Page Page;
        private string libStylesPath;
        private string libScriptsPath;
        private string libDScriptsPath;

        public Rendering(Page Page, string libStylesPath, string libScriptsPath, string libDScriptsPath)
        {
            this.Page = Page;
            this.libStylesPath = libStylesPath;
            this.libScriptsPath = libScriptsPath;
            this.libDScriptsPath = libDScriptsPath;
        }

        public void StylesheetFile(string id)
        {
            string path = libStylesPath + id;
            StylesheetFile(id, path);
        }

        public void StylesheetFile(string id, string cssFile)
        {
            // The whole path is lowercased, so "Styles/XMenu" becomes "styles/xmenu.css".
            cssFile = cssFile.ToLower() + ".css";

            System.Web.UI.HtmlControls.HtmlHead aspHead = null;

            for (int i = 0; i < Page.Controls.Count; i++)
            {
                if (Page.Controls[i].GetType().ToString() == "System.Web.UI.HtmlControls.HtmlHead") // head found
                {
                    aspHead = (System.Web.UI.HtmlControls.HtmlHead)Page.Controls[i];

                    for (int k = 0; k < aspHead.Controls.Count; k++)
                    {
                        System.Web.UI.Control header = aspHead.Controls[k];
                        if (header.GetType().ToString() == "System.Web.UI.LiteralControl")
                        {
                            System.Web.UI.LiteralControl lt = (System.Web.UI.LiteralControl)aspHead.Controls[k];
                            if (lt.Text.IndexOf("href='" + cssFile + "'") != -1) return;
                        }
                    }
                }
            }
            if (aspHead != null)
            {
                // The id attribute uses the name as given, while href uses the lowercased path.
                aspHead.Controls.Add(new LiteralControl("<link id='" + id + "' href='" + cssFile + "' rel='stylesheet' type='text/css' /> \r\n"));
            }
        }

        public void StartupLibJsFile(string scriptName)
        {
            StartupJsFile(libScriptsPath + scriptName);
        }

        public void StartupLibDJsFile(string scriptName)
        {
            StartupJsFile(libDScriptsPath + scriptName);
        }

        public void StartupDefaultJsFile(string sDefault)
        {
            // Keeps the directory of the current page path: "/app/pages/list.aspx" becomes
            // "/app/pages", which gives "/app/pages/jscripts/<name>.js" after lowercasing.
            string sUrl = Page.Request.CurrentExecutionFilePath.Substring(0, Page.Request.CurrentExecutionFilePath.LastIndexOf('/'));

            StartupJsFile(sUrl + "/JScripts/" + sDefault);
        }

        public void StartupJsFile(string scriptName)
        {
            // The lowercased path is also the registration key, so controls that include the same
            // library produce one script tag.
            scriptName = scriptName.ToLower() + ".js";

            StringBuilder scriptFile = new StringBuilder();
            scriptFile.Append("<script type='text/javascript' language='JavaScript' src='" + scriptName + "'></script>" + "\r\n");

            Page.ClientScript.RegisterClientScriptBlock(typeof(string), scriptName, scriptFile.ToString());
        }

        public void EndingLibJsFile(string scriptName)
        {
            EndingJsFile(libScriptsPath + scriptName);
        }

        public void EndingJsFile(string scriptName)
        {
            scriptName = scriptName.ToLower() + ".js";

            StringBuilder scriptFile = new StringBuilder();
            scriptFile.Append("<script type='text/javascript' language='JavaScript' src='" + scriptName + "'></script>");

            // RegisterStartupScript emits this near the end of the form, after the page elements.
            Page.ClientScript.RegisterStartupScript(typeof(string), scriptName, scriptFile.ToString());
        }

        public void StartupJsCode(string scriptName, string script)
        {
            // The key is lowercased, so names that differ only in case count as the same block.
            scriptName = scriptName.ToLower();

            StringBuilder javaScript = new StringBuilder();
            javaScript.Append("<script language='JavaScript'>" + "\r\n" + script + "\r\n</script>" + "\r\n\r\n");
            Page.ClientScript.RegisterClientScriptBlock(typeof(string), scriptName, javaScript.ToString());
        }

        public void EndingJsCode(string scriptName, string script)
        {
            scriptName = scriptName.ToLower();

            StringBuilder javaScript = new StringBuilder();
            javaScript.Append("<script language='JavaScript'>" + "\r\n" + script + "\r\n</script>" + "\r\n\r\n");
            Page.ClientScript.RegisterStartupScript(typeof(string), scriptName, javaScript.ToString());
        }

        /// <summary>
        /// Div markup is registered as a script block, so it is emitted among the other blocks in
        /// registration order. Its key shares the same type and must differ from every script key.
        /// </summary>
        public void DivOpening(string scriptName, string style)
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("<div style='" + style + "'>" + "\r\n");

            Page.ClientScript.RegisterClientScriptBlock(typeof(string), scriptName, sb.ToString());
        }

        public void DivClosing(string scriptName)
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("</div>" + "\r\n\r\n");

            Page.ClientScript.RegisterClientScriptBlock(typeof(string), scriptName, sb.ToString());
        }

        public string concatScriptCommand(string arg, string val)
        {
            // ("cMenuGroupImagePath", "/img/") gives cMenuGroupImagePath = "/img/"; followed by
            // CRLF.
            return arg + " = \"" + val + "\";\r\n";
        }

        public string concatScriptCommand(string arg, int val)
        {
            // The integer overload writes the value without quotes.
            return arg + " = " + val + ";\r\n";
        }

    }
}
