/*
 * Defines a menu-group web control and a helper for design time. The control reads its menu tree
 * from inner markup into CMenus. During pre-render it registers a stylesheet and library scripts,
 * and it writes the tree as a generated script file of CMenu constructor calls, which the client
 * function CMenuGroupRendering uses. In design mode it also writes a plain preview div that lists
 * the top-level titles. Script-block keys are built from _id, ctrlName and scriptCounter, and the
 * counter moves on after each registration. ControlDesignerHelper finds the current process's
 * automation object through the running object table and caches the properties of the first active
 * project.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.IO;

namespace TorsaVel.Lib.Controls
{
    /// <summary>
    /// Inner markup of the control is parsed into the CMenus property, not into child controls.
    /// </summary>
    [ParseChildren(true, "CMenus"), DefaultProperty("CMenus")]
    public class CMenuGroup : ControlBaseEx
    {
        private CMenuCollection _cMenus;
        private string _modScript = "";

        public CMenuGroup()
        {
            _cssFile = "xmenu";
        }

        public override string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string StyleSheet
        {
            get
            {
                return _cssFile;
            }
            set
            {
                _cssFile = value;
            }
        }

        public bool Hidden
        {
            get
            {
                return _hidden;
            }
            set
            {
                _hidden = value;
            }
        }

        public override Unit Width
        {
            set
            {
                _width = value;
            }
            get
            {
                return _width;
            }
        }

        public override Unit Height
        {
            set
            {
                _height = value;
            }
            get
            {
                return _height;
            }
        }

        public bool RuntimeUpdate
        {
            get { return _runtimeUpdate; }
            set { _runtimeUpdate = value; }
        }

        public string ModScript
        {
            get { return _modScript; }
            set { _modScript = value; }
        }


        /// <summary>
        /// Persisted as the control's inner default content, so menu items are written between the
        /// control's tags.
        /// </summary>
        [
        Description("The collection of menu items."),
        Category("Behavior"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.InnerDefaultProperty),
        NotifyParentProperty(true)
        ]

        public CMenuCollection CMenus
        {
            // Created lazily on first read. After any access _cMenus is non-null, so the null
            // checks elsewhere only catch a group whose collection was never touched.
            get
            {
                if (_cMenus == null)
                    _cMenus = new CMenuCollection();
                return _cMenus;
            }
        }

        // ****************** RENDERING SECTIONS ******************
        protected override void RenderDesignMode()
        {
            RenderMenuGroup();
            SaveJSfile();
        }

        /// <summary>
        /// Nothing is written here at runtime; the visible markup comes from the div and script
        /// blocks registered in OnPreRenderControl.
        /// </summary>
        protected override void RenderRuntime()
        {
        }

        /// <summary>
        /// Writes the design-time preview. With titles "File" and "Edit" the div contains
        /// "File&amp;nbsp;&amp;nbsp;Edit&amp;nbsp;&amp;nbsp;". A collection that exists but is
        /// empty still writes the div, with an empty label.
        /// </summary>
        void RenderMenuGroup()
        {
            if (_cMenus == null)
            {
                output.WriteLine("Empty Menu");
                return;
            }
            output.WriteLine("\t<div id='" + _id + "' border='1' cellpadding='0' cellspacing='0' " + getDim() + " style='" + getStyleAll() + " color: yellow; font-size: 11px; font-family: Verdana; background-color: #4271ad; padding: 2px; ' >");
            
            string Label = "";
            for (int i = 0; i < _cMenus.Count; i ++)
            {
                CMenu_ cMenu = _cMenus[i];
                Label += cMenu.Title + "&nbsp;&nbsp;";
            }

            output.WriteLine(Label);

            output.WriteLine("\t</div>");
        }

        protected override void OnPreRenderLib()
        {
            // Uses "xmenu" from the constructor unless StyleSheet was set. Rendering prefixes the
            // styles path, lowercases the name and appends ".css".
            Rendering.StylesheetFile(_cssFile);
            Rendering.StartupLibJsFile("CCommon");
            Rendering.StartupLibJsFile("CHtmlElement");
            Rendering.StartupLibJsFile("CMenuGroup");
        }

        protected override void OnPreRenderDependGlobal()
        {
            string jsCommands = "\t";
            // Produces the line cMenuGroupImagePath = "<path>"; so the client scripts get the
            // image path as a global variable.
            jsCommands += Rendering.concatScriptCommand("cMenuGroupImagePath", ctrlImagePath);

            
            // Rendering lowercases the key, and a key that is already registered is ignored, so
            // the counter is advanced right after use.
            Rendering.StartupJsCode(ctrlName + scriptCounter, jsCommands);
            scriptCounter ++;
        }
        

        protected override void OnPreRenderDependUnique()
        {
            
        }

        protected override void OnPreRenderDScript()
        {
            // Includes the generated menu script that SaveJSfile writes.
            Rendering.StartupLibDJsFile(getDScriptName());
        }


        protected override void OnPreRenderMods()
        {
            // An empty modification script registers nothing and leaves the counter unchanged.
            if (_modScript.Length == 0) return;
            Rendering.StartupJsCode(_id + ctrlName + scriptCounter, _modScript);
            scriptCounter ++;
        }


        protected override void OnPreRenderControl()
        {
            // Writes the script file before registering the blocks that use it.
            SaveJSfile();
            // The opening div, the render call and the closing div are registered as three
            // separate blocks in this order. Each takes its own counter value, so none is dropped
            // as a duplicate key.
            Rendering.DivOpening(_id + ctrlName + scriptCounter, getStyleAll());
            scriptCounter ++;
            
            string jsCommands = "\tCMenuGroupRendering();";   // calling this function to render
            Rendering.StartupJsCode(_id + ctrlName + scriptCounter, jsCommands);
            scriptCounter ++;
            Rendering.DivClosing(_id + ctrlName + scriptCounter);
            scriptCounter ++;
        }

        protected  override void OnPreRenderOnload()
        {

        }

        private void SaveJSfile()
        {
            #region "--- saving js file ---"
            // The file is written only when exactly one of _runtimeUpdate and designMode is true.
            // Design mode without runtime update writes it, and so does runtime update outside
            // design mode; both true or both false return here.
            if (!_runtimeUpdate && !designMode) return;
            if (_runtimeUpdate && designMode) return;

            if (_cMenus == null) return;

            // Overwrites any existing file of the same name.
            StreamWriter sw = new StreamWriter(dScriptsPath + getDScriptName() + ".js");

            // Empties the client preload array before refilling it, so loading the script again
            // does not append a second copy of the menus.
            sw.WriteLine("CMenuGroup_preloads.length = 0;");

            for (int i = 0; i < _cMenus.Count; i++)
            {
                CMenu_ cMenu = _cMenus[i];
                WriteMainMenuItem(sw, cMenu);
                sw.WriteLine("");
            }


            sw.Close();
            #endregion
        }

        /// <summary>
        /// Each top-level item becomes one CMenu constructor call, assigned to the shared variable
        /// cMenu and appended to CMenuGroup_preloads. Its children are written after it.
        /// </summary>
        private void WriteMainMenuItem(StreamWriter sw, CMenu_ CMenu)
        {
            sw.WriteLine("cMenu = new CMenu('" + getJSstring(CMenu.Title) + "', '" + getJSstring(CMenu.Action) + "', '" + getJSstring(CMenu.ToolTip) + "', " + CMenu.Width + ", " + getJSboolean(CMenu.Separator) + ", '" + CMenu.IndicatorType + "', " + getJSboolean(CMenu.IndicatorValue) + ", '" + getJSstring(CMenu.RadioGroup) + "');");
            sw.WriteLine("CMenuGroup_preloads[CMenuGroup_preloads.length] = cMenu;");
            sw.WriteLine("");
            WriteSubMenuItem(sw, CMenu, "cMenu");

        }

        /// <summary>
        /// Children are attached by a path from the top-level variable, not through subcMenu,
        /// because subcMenu is reassigned for every descendant. Take a first child that has one
        /// child of its own. The output is cMenu.cMenuCol[0] = subcMenu;, then
        /// cMenu.cMenuCol[0].cMenuCol[0] = subcMenu;, and the next sibling then goes to
        /// cMenu.cMenuCol[1].
        /// </summary>
        private void WriteSubMenuItem(StreamWriter sw, CMenu_ CMenu, string target)
        {
            int i = 0;
            foreach (CMenu_ cMenu in CMenu.CMenu_s)
            {
                sw.WriteLine("subcMenu = new CMenu('" + getJSstring(cMenu.Title) + "', '" + getJSstring(cMenu.Action) + "', '" + getJSstring(cMenu.ToolTip) + "', " + cMenu.Width + ", " + getJSboolean(cMenu.Separator) + ", '" + cMenu.IndicatorType + "', " + getJSboolean(cMenu.IndicatorValue) + ", '" + getJSstring(cMenu.RadioGroup) + "');");
                // i counts children in enumeration order and gives each child's slot in cMenuCol.
                string t = ".cMenuCol[" + i +"]";
                sw.WriteLine(target + t + " = subcMenu;");
                sw.WriteLine("");
                WriteSubMenuItem(sw, cMenu, target + t);
                i ++;
            }
        }

    }
    /// <summary>
    /// Finds the running automation object for the current process and reads project properties
    /// from it. The constructor does all lookups through init.
    /// </summary>
    public class ControlDesignerHelper
    {
        [System.Runtime.InteropServices.DllImport("ole32.dll", EntryPoint = "GetRunningObjectTable")]
        private static extern int GetRunningObjectTable(int reserved, out System.Runtime.InteropServices.ComTypes.IRunningObjectTable prot);

        [System.Runtime.InteropServices.DllImport("ole32.dll", EntryPoint = "CreateBindCtx")]
        private static extern int CreateBindCtx(int reserved, out System.Runtime.InteropServices.ComTypes.IBindCtx ppbc);

        private EnvDTE.DTE _oDTE = null;
        private System.Collections.Hashtable ProjectPropertiesHashTable = new System.Collections.Hashtable();
        private System.Collections.ArrayList ProjectPropertiesArrayList = new System.Collections.ArrayList();
        
        public string AllProjectProperties = "";





        public ControlDesignerHelper()
        {
            init();
        }

        /// <summary>
        /// ControlDesignerHelper Destructor
        /// </summary>
        ~ControlDesignerHelper()
        {
            try
            {
                _oDTE = null;
            }
            finally
            {
            }
        }



        /// <summary>
        /// Requires that init found an automation object; otherwise _oDTE is null.
        /// </summary>
        public string ProjectDocument()
        {
            return _oDTE.ActiveDocument.FullName;
        }


        /// <summary>
        /// Returns the empty string for unknown keys, so a missing property looks the same as one
        /// whose value is empty.
        /// </summary>
        public string ProjectProperties(string key)
        {
            if (ProjectPropertiesHashTable.ContainsKey(key)) return ProjectPropertiesHashTable[key].ToString();
            else return "";
        }

        /// <summary>
        /// Walks every entry of the running object table and keeps the one whose display name
        /// starts with left and ends with right. If several match, the last one enumerated wins.
        /// Next returns 0 while it still fetches a moniker, so the loop ends when the table runs
        /// out.
        /// </summary>
        void GetMSDEVFromGIT(string left, string right)
        {
            string item;
            object obj;
            System.Runtime.InteropServices.ComTypes.IRunningObjectTable rot;
            System.Runtime.InteropServices.ComTypes.IEnumMoniker monikerEnumerator;

            System.Runtime.InteropServices.ComTypes.IBindCtx bindContext = null;
            try
            {
                GetRunningObjectTable(0, out rot);
                rot.EnumRunning(out monikerEnumerator);
                monikerEnumerator.Reset();

                System.Runtime.InteropServices.ComTypes.IMoniker[] monikers = new System.Runtime.InteropServices.ComTypes.IMoniker[1];
                IntPtr intPtr = new IntPtr(0);
                while (monikerEnumerator.Next(1, monikers, intPtr) == 0)
                {
                    // A new bind context is created for each moniker before its display name is
                    // read.
                    CreateBindCtx(0, out bindContext);
                    monikers[0].GetDisplayName(bindContext, null, out item);
                    if (item.StartsWith(left) && item.EndsWith(right))
                    {
                        rot.GetObject(monikers[0], out obj);
                        _oDTE = (EnvDTE.DTE)obj;
                    }
                }
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }



        public void init()
        {
            // Cleared first, so calling init again replaces the cached properties instead of
            // merging into them.
            ProjectPropertiesHashTable.Clear();

            // Matches entries whose name begins with this prefix and ends with the current process
            // id, which ties the lookup to this process.
            GetMSDEVFromGIT("!VisualStudio.DTE.8", System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
            // With no matching object the cache stays empty, and ProjectProperties returns "" for
            // every key.
            if (_oDTE == null) return;
            System.Array arr = (System.Array)_oDTE.ActiveSolutionProjects;
            // Only the first active project is read.
            EnvDTE.Project myProject = (EnvDTE.Project)arr.GetValue(0);

            
            EnvDTE.Properties properties = myProject.Properties;
            try
            {
                foreach (EnvDTE.Property property in properties)
                {
                    // Each property is added on its own. A property whose Value cannot be read, is
                    // null or repeats a name is skipped, and the rest are still added.
                    try
                    {
                        ProjectPropertiesHashTable.Add(property.Name, property.Value.ToString());
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
    }
}
