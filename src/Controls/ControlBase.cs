using System;
using System.Web.UI;
using System.Collections;
using System.Configuration;
using TorsaVel.Lib.UI;
using System.IO;

namespace TorsaVel.Lib.Controls
{
	/// <summary>
	/// Die Basisklasse für alle Controls von TorsaVel .NET. Die Klasse implementiert alle gemeinsamen
	/// Methoden und Eigenschaften. Alle TorsaVel .NET Controls leiten sich von dieser Klasse ab! 
	/// </summary>
	public class ControlBase : System.Web.UI.WebControls.WebControl
	{
		/// <summary>
		/// Read once when the type is first used; a missing key is null, and the paths built from
		/// it then start with "/".
		/// </summary>
		public static string TorsaVelLibPath = ConfigurationManager.AppSettings["TorsaVel.Lib"];
		public static string TorsaVelLibPath2 = ConfigurationManager.AppSettings["TorsaVel.Lib2"];

		/// <summary> Wurzelverzeichnis </summary>
		public const string wwwroot = "wwwroot";
		public const string htmSP = "&nbsp;";
		public const string htmNL = "<br>";
		/// <summary>
		/// Always the CMenuGroup name, so every control shares the same ctrlName prefix and unique
		/// script keys rest on _id and the counter.
		/// </summary>
		protected static string className = typeof(CMenuGroup).Name;

		/// <summary>
		/// Variablen und Eigenschaften die von den verschiedenen Controls gemeinsam genutzt werden
		/// </summary>
		protected string _title, _onload, _onclose, _onpreclose, _onclick, _onchange, _text;
		protected bool _hidden, _selected;
		protected System.Web.UI.WebControls.Unit _width, _height, _top, _left;
		protected bool _widthInPx = false, _heightInPx = false;
		protected string _id, _domainid, _userid, _sqlid, _sqlstring;
		protected string _cssFile, _cssClass;
		protected string _language, _nationality, _action;
		protected string _tooltip;
		protected bool _runtimeUpdate;
		protected string _image;
		protected bool _scrolling;
		protected int _zindex;
		protected System.Web.UI.WebControls.Unit _image_offset_L, _image_offset_T, _image_offset_W, _image_offset_H;

		/// <summary> designMode= true im Designmodus; designMode= false im Laufzeitmodus </summary>
		protected bool designMode;
		/// <summary> physikalischer Pfad zu den in den Controls eingebunden Grafiken </summary>
		protected string iPath;
		/// <summary> zu generierende HTML/JavaScript Quelltext wird in den HTMlTextWriter geschrieben </summary>
		protected HtmlTextWriter output;
		/// <summary> Im Rendering werden Styles, JavaScript-Code, Laufzeitquellen usw. für das Control gesammelt </summary>
		public Rendering Rendering;
		/// <summary> Pfad zu den Control Grafiken </summary>
		public string ctrlImagePath = TorsaVelLibPath2 + "/Controls/Images/";
		/// <summary> Pfad zu allgemeinen Javascripten </summary>
		public string libScriptsPath = TorsaVelLibPath2 + "/JScripts/";
		/// <summary> Pfad zu Laufzeit-JavaScripten </summary>
		public string libDScriptsPath = TorsaVelLibPath2 + "/DScripts/";
		/// <summary> Pfad zu den Style-Dateien </summary>
		public string libStylesPath = TorsaVelLibPath2 + "/Styles/";
		public string dScriptsPath = TorsaVelLibPath + "/DScripts/";

		/// <summary>
		/// Rendering is built anew both here and in Render, so nothing registered in it carries
		/// over between the two phases.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			init(this.Page);
		}

		protected override void Render(HtmlTextWriter output)
		{
			// output must be set before the render helpers write to it.
			this.output = output;
			init(this.Page);
		}

        /// <summary>
        /// Das Rendering-Objekt wird initialisiert
        /// </summary>
        /// <param name="Page">aktuelle ASP.NET Page </param>
		public void init(System.Web.UI.Page Page)
		{
			Rendering = new Rendering(Page, libStylesPath, libScriptsPath, libDScriptsPath);

			// Without an HttpContext the control is assumed to be in a designer.
			if(System.Web.HttpContext.Current == null)	 // i.e. not possible in a designer!
				designMode = true;
			else
				designMode = false;

			iPath = ctrlImagePath;
		}

        public void deleteDScript(string dScript)
        {
            File.Delete(dScriptsPath + dScript);
        }

        public string getSessionID(System.Web.UI.Page Page)
        {
            return Page.Session.SessionID;
        }

		protected object getSessionProperty(string propName, object defaultObj)
		{
			// The session key is "<_id>_<propName>", so controls sharing an ID in one session
			// share the value.
			string fullName = _id + "_" + propName.ToString();

			// The default is stored on the first read; later reads return that stored object
			// whatever default they pass.
			if (this.Page.Session[fullName] == null)
				this.Page.Session[fullName] = defaultObj;

			return this.Page.Session[fullName];
		}

		protected void setSessionProperty(string propName, object defaultObj)
		{
			string fullName = _id + "_" + propName.ToString();
			this.Page.Session[fullName] = defaultObj;
		}

        protected string getDScriptName()
        {
            // Example: "C:\site\wwwroot\app\page.aspx" with _id "tabs1" gives "app.page.tabs1".
            // The path must contain a '.', or Substring throws.
            string name = MapPath();

            // Extension entfernen
            name = name.Substring(0, name.LastIndexOf("."));

            // alles bis einschliesslich wwwroot entfernen
            name = name.Substring(name.IndexOf(wwwroot) + wwwroot.Length + 1);

            name = name.Replace('\\', '.') + "." + _id;

            return name;
        }

        protected string getClassName()
        {
            return this.ToString();
        }
		/// <summary> Liefert das physikalsiche Pfad zur aktuellen ASP.NET-Datei mit Dateinamendn Dateiendung
		/// und einem Pfadtrennzeichen (\) am Ende.
		/// </summary>
		protected string MapPath()
		{
			if(designMode)
			{
				ControlDesignerHelper helper = new ControlDesignerHelper();
				return helper.ProjectDocument(); 
			}
			else
			{
				// Only the file name is kept from the request path; Page.MapPath("") supplies the
				// page's physical folder.
				string pag =this.Page.Request.FilePath;
				pag= pag.Substring(pag.LastIndexOf("/") +1);
				return this.Page.MapPath("") + "\\" + pag;
			}
		}

        /// <summary>
        /// Liefert das physikalische Pfad der ASP.NET-Datei (Wie MapPath() ohne Parameter) 
        /// und hängt den aktuelle Relativen Pfad (s) dran. 
        /// </summary>
        /// <param name="s">Relativer Dateipfad+Datei mit Trennzeichen (/) am Anfang! </param>
        /// <return></return>
		protected string MapPath(string s) 
		{
			if(designMode)
			{
				ControlDesignerHelper helper = new ControlDesignerHelper();
				string path= helper.ProjectDocument(); 
				path = path.Substring(0,path.LastIndexOf("\\"));
				// The separator is added only when s is not empty, so an empty s returns the
				// project document's folder.
				if(s.Length>0)path+="\\";

				return path + s;
			}
			else
				return this.Page.MapPath(s);
		}

        public string getJSboolean(bool b)
        {
            if (b) return "true"; else return "false";
        }

        /// <summary> Liefert s als Inhalt eines JavaScript-Strings ('...' oder "...") </summary>
        public string getJSstring(string s)
        {
            return System.Web.HttpUtility.JavaScriptStringEncode(s);
        }

        public string getLibJScriptsPath()
        {
            return this.libScriptsPath;
        }

        protected string getStyleAttribute(string key)
        {
			// Keys are compared case-insensitively; the value is read with the stored key's own
			// casing, and a missing key gives "".
			IEnumerator keys = this.Style.Keys.GetEnumerator();

			while(keys.MoveNext())
			{
				string curr = (string) keys.Current;
				if(key.ToLower() == curr.ToLower())
					return this.Attributes.CssStyle[curr];
			}

			return "";
        }

        /// <summary> Liefert alle verfügbaren Attribute des Controls in Form eines Cascading-Stylesheets </summary>
        protected string getStyleAll()
        {
            return getStylePosition() + getStyleVisibility() + getZindex();
        }

        protected string getStylePosition()
        {
			// left and top are written only for absolute positioning.
			if( getStyleAttribute("position") == "absolute")
			{
				string left =  getStyleAttribute("left");
				string top =  getStyleAttribute("top");

				return "position:absolute; left:" + left + "; top:" + top + "; ";
			}
			else
				return "";
        }

        protected string getStyleVisibility()
        {
            if(_hidden)
                return "visibility:hidden; ";
            else
                return "";
        }
		// liefert den Integer-Wert aus einem Stylewerte in der Form "N px" d.h. ohne px
		protected string pxToVal(string px) 
		{ 
			if(px=="")
				return "";
			
			// Drops the last two characters: "120px" gives "120". A value shorter than two
			// characters throws.
			return px.Substring(0, px.Length - 2);
		}

		// liefert den Integer-Wert aus einem Stylewerte in der Form "N px" als Zahl 
		protected double pxToVal2(string px) 
		{ 
			if(px=="")
				return 0;

			// A fractional value such as "12.5" makes Convert.ToInt64 throw.
			return Convert.ToInt64(pxToVal(px));
		}

		protected string getZindex()
		{
			// Written even when the style has no z-index, as "z-index:; ".
			return "z-index:" + getStyleAttribute("z-index") + "; ";
		}

		protected string getStyleDim()
		{
			// Unit.Value is written as pixels whatever unit the Unit holds.
			return "width:" + _width.Value + "px; height:" + _height.Value + "px; ";
		}

		protected string getDim()
		{
			return "width='" + _width.Value + "px' height='" + _height.Value + "px' ";
		}

   		protected void renderDesignModeStart()
		{
			if(designMode)
			{
                output.WriteLine("\t\t\t<div " + getDim() + "style='" + 
                        getStylePosition() + getStyleDim() + "'  >");
			}
		}

		protected void renderDesignModeStop()
		{
            if (designMode)
                output.WriteLine("\t\t\t</div>");
		}

        /// <summary>
        /// Liefert die Standardpositionsinformationen im Laufzeitmodus
        /// </summary>
        protected string getRuntimePosition()
        {
            if (!designMode)
                return getStylePosition();
            else
                return "";
        }

		protected void renderText(bool bTreatQuotes)
		{
			if(designMode)
			{
				output.WriteLine(_text);
				return;
			}

			output.WriteLine(RenderText(_text, bTreatQuotes));
		}

		public string RenderText(string _text, bool bTreatQuotes)
		{
			if(_text.IndexOf("#include") == -1)
			{
				return bTreatQuotes ? getJSstring(_text) : _text;
			}
			else
			{
				string ReturnString = "";
				
				// The path lies between the first and last quote of either kind: #include
				// file='x.htm' gives x.htm. Text with no quotes gets the error string.
				int iStart = _text.IndexOfAny(new Char[]{'"', '\''})+1;
				int iEnd = _text.LastIndexOfAny(new Char[]{'"', '\''});
				if(iEnd < iStart)
					return "Error: The include file could not be found!";

				string _file = _text.Substring(iStart, iEnd-iStart); // extract file path

				// The path is resolved relative to the current page.
				_file = MapPath(_file);

				FileInfo fi = new FileInfo(_file);

				if(!fi.Exists)
				{
					return "Error: The include file could not be found!";
				}

				try
				{
					using (StreamReader sr = new StreamReader(_file))
					{
						string sLine;
						// Lines are joined without line breaks; with bTreatQuotes only the two
						// quote characters are escaped here.
						while( (sLine = sr.ReadLine()) != null)
						{
							if(!bTreatQuotes)
							{
								ReturnString += sLine;
							}
							else
							{
								char[] charArray = sLine.ToCharArray();
								for(int i=0; i < charArray.Length; i++)
								{
									if ( charArray[i] == '\'' )
										ReturnString += "\\\'";
									else if ( charArray[i] == '"' )
										ReturnString += "\\\"";
									else
										ReturnString += charArray[i];
								}
							}
						}
					}
				}
				catch (Exception)
				{
					// Any read failure returns this text in place of the content.
					return "Error: The include file could not be read!";
				}

				return ReturnString;
			}
		}

        protected string ctrlName = className + "_ctl";
    }
}
