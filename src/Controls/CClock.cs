/*
 * Renders a clock placeholder only in design mode and writes a per-control script file of position
 * values for the client clock script; at runtime it renders no markup. ControlBaseEx.Render calls
 * RenderDesignMode after base.Render has set output and designMode, and RenderDesignMode draws the
 * div and image before SaveJSfile writes the file. OnPreRenderLib registers that same file by name
 * together with the CClock library script, so both depend on getDScriptName producing the same
 * name.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Globalization;

namespace TorsaVel.Lib.Controls
{
    /// <summary>
    /// Server-Control für eine Uhr.
    /// </summary>
    public class CClock : ControlBaseEx
    {
        private Unit _clock_width, _clock_height;

        /// <summary>
        /// Defaults the control to 200 by 200; the div and the image both take these sizes, and
        /// SaveJSfile halves them to find the clock centre.
        /// </summary>
        public CClock()
        {
            _width = 200;
            _height = 200;
        }

        #region Properties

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
			get
			{
				return (_width);
			}
			set
			{
				_width = value;
			}
		}

		public override Unit Height
		{
			get
			{
				return (_height);
			}
			set
			{
				_height = value;
			}
		}

		public Unit Clock_Width
		{
			get
			{
				return _clock_width;
			}
			set
			{
				_clock_width = value;
			}
		}

		public Unit Clock_Height
		{
			get
			{
				return _clock_height;
			}
			set
			{
				_clock_height = value;
			}
		}

		public string Image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
			}
		}
		
		public Unit Image_Offset_L
		{
			get
			{
				return _image_offset_L;
			}
			set
			{
				_image_offset_L = value;
			}

		}

		public Unit Image_Offset_T
		{
			get
			{
				return _image_offset_T;
			}
			set
			{
				_image_offset_T = value;
			}
		}

		public Unit Image_Offset_W
		{
			get
			{
				return _image_offset_W;
			}
			set
			{
				_image_offset_W = value;
			}
		}
		
		public Unit Image_Offset_H
		{
			get
			{
				return _image_offset_H;
			}
			set
			{
				_image_offset_H = value;
			}
		}

		#endregion

        protected override void RenderDesignMode()
        {
            RenderClock();
            SaveJSfile();
        }

        protected override void RenderRuntime()
        {
        }

        /// <summary>
        /// Writes a div carrying position, visibility, z-index and pixel size from the base style
        /// helpers, holding the Image drawn at the full control width and height.
        /// </summary>
        private void RenderClock()
        {
			output.WriteLine(	"<div id='" + _id + "' " + 
				"border='1' cellpadding='0' cellspacing='0' " + 
				" style='" + getStyleAll() + getStyleDim() + 
				" color: yellow; font-size: 11px; " + 
				"font-family: Verdana; " +
				"background-color: #4271ad; " + 
				"padding: 2px; "  + 
				"' >");

			output.WriteLine("  <img src='" + _image + "' " + 
				"width ='" + _width.Value + "' " + 
				"height ='" + _height.Value + "' " + 
				">");
			output.WriteLine("</div>");

        }

		/// <summary>
		/// Runs first in the fixed hook order of ControlBaseEx.OnPreRender; the script name is the
		/// page path after wwwroot with dots for separators plus the ID, e.g.
		/// ...\wwwroot\app\page.aspx with ID clk1 gives app.page.clk1.
		/// </summary>
		protected override void OnPreRenderLib()
		{
			Rendering.StartupLibDJsFile(getDScriptName());
			Rendering.StartupLibJsFile("CClock");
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

		protected override void OnPreRenderControl()
		{
		}

		protected override void OnPreRenderOnload()
		{
		}

		/// <summary>
		/// Writes dScriptsPath + name + .js, overwriting any earlier file of that name, and only
		/// when designMode is set.
		/// </summary>
		private void SaveJSfile()
		{
			if(designMode == false)
				return;				// do nothing
			
			StreamWriter sw  = new StreamWriter(dScriptsPath + getDScriptName() + ".js");

			// The centre is the style offset plus half the size: with width 200, left 50px and top
			// 30px, Clk_pos_width is 100, Clk_pos_L is 150 and Clk_pos_T is 130; an absent left or
			// top counts as 0.
			double iMid_W = _width.Value/2, iMid_H = _height.Value/2;
			double iMid_L = pxToVal2(getStyleAttribute("left")) + iMid_W;
			double iMid_T = pxToVal2(getStyleAttribute("top")) + iMid_H;

			string sZindex = getStyleAttribute("z-index") ;

			// Without this an unset z-index would leave the assignment empty.
			if(sZindex == "")
				sZindex = "0";

			// Invariant culture keeps a dot as the decimal separator so the script parses under
			// any server locale.
			sw.WriteLine("Clk_pos_width = " + iMid_W.ToString(CultureInfo.InvariantCulture) + ";");
			sw.WriteLine("Clk_pos_height = " + iMid_H.ToString(CultureInfo.InvariantCulture) + ";");
			sw.WriteLine("Clk_pos_L = " + iMid_L.ToString(CultureInfo.InvariantCulture) + ";");
			sw.WriteLine("Clk_pos_T = " + iMid_T.ToString(CultureInfo.InvariantCulture) + ";");
			// pxToVal strips the last two characters, so 30px becomes 30.
			sw.WriteLine("Clk_image_T = " + pxToVal(getStyleAttribute("top")) + ";");
			sw.WriteLine("Clk_image_L = " + pxToVal(getStyleAttribute("left")) + ";");
			sw.WriteLine("Clk_zIndex = " + sZindex + ";");
			sw.WriteLine("Clk_image = '" + _image + "';");
			sw.WriteLine("Clk_image_L_offset = " + _image_offset_L.Value.ToString(CultureInfo.InvariantCulture) + ";");
			sw.WriteLine("Clk_image_T_offset = " + _image_offset_T.Value.ToString(CultureInfo.InvariantCulture) + ";");
			sw.WriteLine("Clk_image_W_offset = " + _image_offset_W.Value.ToString(CultureInfo.InvariantCulture) + ";");
			sw.WriteLine("Clk_image_H_offset = " + _image_offset_H.Value.ToString(CultureInfo.InvariantCulture) + ";");

			sw.Close();
		}
    }
}
