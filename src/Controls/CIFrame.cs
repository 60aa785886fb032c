/*
 * Holds a list of CIFrame_ descriptions and turns them into absolutely positioned iframe elements
 * during the control pre-render step. The elements are registered as a single client script block
 * under a fixed key. At design time only a labelled placeholder div is shown. RenderRuntime writes
 * nothing, so the frames reach the page only through that registered block. The other pre-render
 * hooks are empty.
 */
#region using

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Text;

#endregion

namespace TorsaVel.Lib.Controls
{
    public class CIFrame : ControlBaseEx
    {
        public CIFrame()
        {
        }

        #region CIFrameCollection

        /// <summary>
        /// Every entry must be a CIFrame_, because OnPreRenderControl casts each one and an entry
        /// of any other type throws.
        /// </summary>
        public ArrayList CIFrameCollection
        {
            get { return _cIFrameCollection; }
            set { _cIFrameCollection = value; }
        }
        
        #endregion

        private ArrayList _cIFrameCollection = new ArrayList();

        protected override void RenderDesignMode()
        {
            output.WriteLine("<div id='" + _id + "' border='1' cellpadding='0' cellspacing='0'  style='" + getStyleAll() + getStyleDim() + " color: yellow; font-size: 11px; font-family: Verdana; background-color: #4271ad; padding: 2px; ' >");

			output.WriteLine("CIFrame");

			output.WriteLine("</div>");
        }

        protected override void RenderRuntime()
        {

        }

        protected override void OnPreRenderLib()
        {
            
        }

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

        /// <summary>
        /// Builds one iframe tag for each entry, in list order, and registers them all together.
        /// </summary>
        protected override void OnPreRenderControl()
        {
            StringBuilder html = new StringBuilder();
           
            html.Append("\r\n");

            for (int i=0; i<this._cIFrameCollection.Count; i++ )
            {
                CIFrame_ iframe = (CIFrame_)this._cIFrameCollection[i];

                string scrolling    = (iframe.Scrolling)? "yes" : "no";
                string hidden       = (iframe.Hidden)? "hidden" : "visible";

                // If a dimension is not flagged as pixels, its number is reused as a percentage:
                // Width 50px becomes 50%. This writes back into the item itself.
                if (!iframe.WidthInPx)
                    iframe.Width = Unit.Percentage(iframe.Width.Value);

                if (!iframe.HeightInPx)
                    iframe.Height = Unit.Percentage(iframe.Height.Value);

                // Unit values print with their suffix, for example "120px" or "50%". Scr supplies
                // the src attribute.
                html.Append("<iframe id='" + iframe.Id + "' src='" + iframe.Scr + "' border='0' frameborder='0' scrolling='" + scrolling + "' style='Z-INDEX: " + iframe.Zindex + "; POSITION: absolute; LEFT: " + iframe.Left + "; WIDTH: " + iframe.Width + "; TOP: " + iframe.Top + "; HEIGHT: " + iframe.Height + "; visibility: " + hidden + "'></iframe>\r\n");
            }

            // The three-argument overload writes the string as it stands, without adding script
            // tags. ASP.NET keeps only the first block registered with the same type and key on a
            // page.
            Page.ClientScript.RegisterClientScriptBlock(typeof(string), "CIFrame_Script", html.ToString());
          
        }

        protected override void OnPreRenderOnload()
        {

        }
    }

}
