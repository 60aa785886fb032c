/*
 * Defines a tab group control whose tabs come from nested markup items parsed into the CTabs
 * collection. In design mode it writes a plain div listing the tab titles. At runtime it writes
 * nothing directly; instead its prerender stages register stylesheets, client libraries, a
 * generated data script and a CTabGroupRendering call through Rendering. SaveJSfile writes each
 * tab as a CTab object into a per-control .js file, and OnPreRenderDScript registers that file so
 * the tab data reaches the client.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls; 
using System.IO;
using System.ComponentModel;

namespace TorsaVel.Lib.Controls
{
    /// <summary>
    /// ParseChildren with CTabs as default property maps nested items into the CTabs collection
    /// instead of treating them as child controls.
    /// </summary>
    [ParseChildren(true, "CTabs"), DefaultProperty("CTabs")]
    public class CTabGroup : ControlBaseEx
    {
        /// <summary>
        /// Stays null until CTabs is first read; RenderTabGroup and SaveJSfile both check for null.
        /// </summary>
        private CTabCollection _cTabs;

        private string _modScript = "";

        public CTabGroup() 
        {
            // Default stylesheet name, registered in OnPreRenderLib unless StyleSheet replaces it.
            _cssFile = "tab.winDialog";
        }

        // Id of a control
        public override string ID { 
            get{ return _id;}
            set{_id = value;}
        }
        //StyleSheet of a control
        public string StyleSheet { 
            get{ return _cssFile;}
            set{_cssFile = value;}
        }
        // Hides a control
        public bool Hidden {
            get{ return _hidden;}
            set{_hidden = value;}
        }
        //Control width
		public override Unit Width
		{
			get { return _width; }
			set { _width = value; }
        }
        //The width of a control is rendered in pixels
        public bool WidthInPx 
        {			
            get { return _widthInPx; }
			set { _widthInPx = value; }
		}
        //Control height
		public override Unit Height
        {
			get { return _height; }
			set { _height = value; }
        }
        // Calling the procedure which renders a control.
		public string Action
		{
			get { return _action; }
			set { _action = value; }
        }
        //Available updates for this parameters at run time
        public bool RuntimeUpdate 
        {
			get { return _runtimeUpdate; }
			set { _runtimeUpdate = value; }
        }
        //modify JavaScript call rendering procedure
        public string ModScript 
        {
			get 
            {
                return _modScript;
			} 
			set 
            {
				_modScript = value;
			}
		}

        [
        Category("Behavior"), 
        Description("The collection of tab items."), 
        PersistenceMode(PersistenceMode.InnerDefaultProperty),        
        NotifyParentProperty(true), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ] 
        
        public CTabCollection CTabs 
        {
            get 
            { 
                // Lazily creates the collection so the parser and callers always get a non-null
                // instance.
                if (_cTabs == null)
                    _cTabs = new CTabCollection();
                return _cTabs; 
            } 
        } 
        

        /// <summary>
        /// In the designer the titles are shown, and the data file is saved as well when runtime
        /// updates are off.
        /// </summary>
        protected override void RenderDesignMode() 
        {
			RenderTabGroup();
			SaveJSfile();
        }

        /// <summary>
        /// Runtime output comes entirely from the divs and scripts registered during prerender.
        /// </summary>
        protected override void RenderRuntime() 
        {
        }

		private void RenderTabGroup() 
        {
			string	strHTML;
			int i;
			CTab_ _cTab;	
			
			// Reached only when CTabs was never read; a created but empty collection renders an
			// empty div instead.
			if (_cTabs == null) 
			{
				output.WriteLine("Empty Tab Control");
				return;
			}
			
			output.WriteLine("	<div id='" + _id + "' style='" + getStyleAll() + getStyleDim() + "' >");

			//The Start Page
			strHTML = "";
			
			//the Tabs
			for (i=0; i < _cTabs.Count; i++) 
			{
				// Each title is followed by two non-breaking spaces, so titles A and B give
				// A&nbsp;&nbsp;B&nbsp;&nbsp;.
				_cTab = _cTabs[i];
				
				//Display
				strHTML = strHTML + _cTab.Title + "&nbsp;&nbsp;";
			}
			output.WriteLine(strHTML);
			output.WriteLine("	</div>");
            
        }
		
		// End ---> Default render procedures
		protected override void OnPreRenderLib() 
        {
			Rendering.StylesheetFile("app");
			Rendering.StylesheetFile(_cssFile);	
            Rendering.StartupLibJsFile("CCommon");
            Rendering.StartupLibJsFile("CHtmlElement");
            Rendering.StartupLibJsFile("CTabGroup");
        }

		protected override void OnPreRenderDependGlobal() 
        {
		}

		protected override void OnPreRenderDependUnique() 
        {
		}

		protected override void OnPreRenderDScript() 
        {
			Rendering.StartupLibDJsFile(getDScriptName());
		}

		protected override void OnPreRenderMods() 
        {
			if (_modScript.Length == 0)
				return;

			// scriptCounter is increased after every registration so each key built from ID,
			// ctrlName and counter is distinct.
			Rendering.StartupJsCode(_id + ctrlName + scriptCounter, _modScript);

			scriptCounter++;
		}

		protected override void OnPreRenderControl() 
        {
			// The data file is written before the div and the rendering call are registered.
			SaveJSfile();

			Rendering.DivOpening(_id + ctrlName + scriptCounter, getStyleAll());
			scriptCounter++;
			
			// When WidthInPx is false, the numeric width is reread as a percentage, so 80px
			// becomes 80%. Width itself is reassigned, so the change stays on the control.
			if (!WidthInPx)
				Width = Unit.Percentage(Width.Value);

            string jString = "\tCTabGroupRendering('" + Height + "', '" + Width + "', '" + getJSstring(Action) + "');";
			Rendering.StartupJsCode(_id + ctrlName + scriptCounter, jString);
			scriptCounter++;

			Rendering.DivClosing(_id + ctrlName + scriptCounter);
			scriptCounter++;
		}

		 protected override void OnPreRenderOnload() 
        {
        }
		// End <--- Default render procedures

		//Save library file
		private void SaveJSfile() 
        {
            StreamWriter sw;
			int i;
			CTab_ _cTab;	

			//check save options
			if (!_runtimeUpdate && !designMode)
				return;

            // With the check above, the file is written only when exactly one of _runtimeUpdate
            // and designMode is true: in design mode with runtime updates off, or at runtime with
            // them on.
            if (_runtimeUpdate && designMode)
                return;

			// A null collection returns before any file is opened. Otherwise the .js file named
			// from dScriptsPath and the DScript name is replaced, and it starts by setting
			// CTabGroup_preloads.length to 0 so that loading it replaces earlier tab entries
			// instead of appending to them.
			if (_cTabs == null)
				return;

			//Saving configuration
			sw = new StreamWriter(dScriptsPath + getDScriptName() + ".js");

			//Clear preloaded TabGroups
			sw.WriteLine("CTabGroup_preloads.length = 0;");
			
			//Write a JavaScript data for all Tabs
			for (i=0; i < _cTabs.Count; i++) 
			{
				_cTab = _cTabs[i];
				WriteTabItem(sw, _cTab);
				sw.WriteLine("");
			}

			sw.Close();
		}

        private void WriteTabItem(StreamWriter sw, CTab_ CTab) 
        {
			// Title, Action and ToolTip pass through getJSstring before going inside single-quoted
			// JavaScript literals; Height is written with ToString and Text through RenderText.
			sw.WriteLine("cTab = new CTab('" + getJSstring(CTab.Title) + "', '" + getJSstring(CTab.Action) + "', '" + getJSstring(CTab.ToolTip) + "', '" + CTab.Height.ToString() + "', '" + RenderText(CTab.Text, true) + "');");
			sw.WriteLine("CTabGroup_preloads[CTabGroup_preloads.length] = cTab;");
			sw.WriteLine("");
		}
	}
}
